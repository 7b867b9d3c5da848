/*
 * Plays interface and result clips as overlapping one-shots through the audioPlay source, reached
 * through a lazily cached static accessor.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioScript : MonoBehaviour 
{
	public AudioClip BtnClip,hrnClip,gear,SuccessClip,FailClip;
	public AudioSource audioPlay,audioplaytrain,SuccessClip1,FailClip1;

	private static AudioScript instance;
	public static AudioScript Instance 
	{
		get {
			// Unity's null test also matches a destroyed component, so the lookup runs again once
			// the cached camera component is gone.
			if (instance == null) 
			{
				instance = GameObject.Find("Main Camera").GetComponent<AudioScript>();
			}
			return instance;
		}
	}


	public void LevelsuccessSound()
	{
		audioPlay.PlayOneShot (SuccessClip);
	}
	public void LevelFailSound()
	{
		audioPlay.PlayOneShot (FailClip);
	}
	public void ButtonSound(){
		audioPlay.PlayOneShot (BtnClip);
	}
	public void gearSound(){
		audioPlay.PlayOneShot (gear);
	}
	public void HornSound(){
		audioPlay.PlayOneShot (hrnClip);
	}
}
