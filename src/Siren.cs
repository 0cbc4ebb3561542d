/*
 * The police siren: plays and stops the AudioSource on this object.
 */
using UnityEngine;

public class Siren : MonoBehaviour {

	AudioSource audioSiren;

	void Awake()
	{
		audioSiren = GetComponent<AudioSource>();
	}

	public void Play()
	{
		if (!audioSiren.isPlaying)
			audioSiren.Play();
	}

	public void Stop()
	{
		audioSiren.Stop();
	}
}
