/*
 * Builds a car preview carousel: every prefab under Resources/Prefab is instantiated hidden, the
 * car at index count is shown and spun, the arrow buttons step count with wrap-around, and
 * selecting stores count and opens level selection.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CarSelection : MonoBehaviour
{
    public GameObject power1, powr2, power3;
    public List<GameObject> characterList;

    /// <summary>
    /// Starting at 1 means the list must hold at least two cars before Start shows one.
    /// </summary>
    int count = 1;


    void Start()
    {
        // Loaded cars are appended after any entries already in characterList.
        var loadedObjects = Resources.LoadAll<GameObject>("Prefab");
        foreach (var obj in loadedObjects)
        {
            GameObject car = Instantiate(obj);
            car.transform.SetParent(GameObject.Find("CharacterList").transform);
            characterList.Add(car);
            car.SetActive(false);
        }
        // Once every car is loaded, the car at count is the one shown.
        characterList[count].SetActive(true);
    }

    void Update()
    {
        // Spin is 0.5 degrees per frame, so its speed follows frame rate; counts outside 1 to 3
        // leave the power bars as they were.
        characterList[count].transform.Rotate(0, 0.5f, 0);
        if (count == 1)
        {
            LeanTween.scaleX(power1, 0.4f, 2);
            LeanTween.scaleX(powr2, 0.4f, 2);
        }
        if (count == 2)
        {
            LeanTween.scaleX(power1, 0.7f, 2);
            LeanTween.scaleX(powr2, 0.6f, 2);
        }

        if (count == 3)
        {

            LeanTween.scaleX(power1, 0.9f, 2);
            LeanTween.scaleX(powr2, 0.8f, 2);

        }
    }

    public void NxtBtn()
    {
        characterList[count].SetActive(false);
        // With four cars, count 3 goes to 0; PreviousBtn mirrors this, taking 0 to 3.
        if (count == characterList.Count - 1)
        {
            count = 0;
        }
        else
        {
            count++;
        }
        characterList[count].SetActive(true);
    }

    public void PreviousBtn()
    {

        characterList[count].SetActive(false);
        if (count == 0)
        {
            count = characterList.Count - 1;
        }
        else
        {
            count--;
        }

        characterList[count].SetActive(true);
    }

    public void SelectBtn()
    {
        // GamePlay reads the chosen car from key "v".
        PlayerPrefs.SetInt("v", count);
        SceneManager.LoadScene("LevelSelection");
    }

}
