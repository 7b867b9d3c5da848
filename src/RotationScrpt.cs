/*
 * Turns its object 0.2 degrees about its own y-axis every frame.
 */
using UnityEngine;

public class RotationScrpt : MonoBehaviour
{
	

    void Update()
    {
        transform.Rotate(0, 0.2f, 0);
    }
}
