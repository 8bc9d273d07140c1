/*
 * Forwards UI button clicks to the Audio singleton's effect and pause methods.
 */
using UnityEngine;

public class AudioWrapper : MonoBehaviour {

	//For handling OnClick 
	public void PlaySoundEffect(int effectIndex)
	{
		Audio.instance.PlayEffect(effectIndex);
	}

	public void PauseMusic()
	{
		Audio.instance.PauseMusic();
	}
}
