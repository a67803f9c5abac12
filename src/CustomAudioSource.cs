/*
 * Keeps the required AudioSource enabled only while UserSettings.SoundEnabled is true, syncing it
 * at Start and on each SoundChanged event.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class CustomAudioSource : MonoBehaviour
{
	private AudioSource source;
	
	private void Start()
	{
		source = GetComponent<AudioSource>();
		if (source)
		{
			source.enabled = UserSettings.SoundEnabled;
			Subscribe();
		}
		else
		{
			// Without a source there is nothing to toggle, so the component removes itself.
			Destroy(this);
		}
	}
	
	private void Subscribe()
	{
		UserSettings.SoundChanged += HandleSoundChanged;
	}
	
	private void Unsubscribe()
	{
		UserSettings.SoundChanged -= HandleSoundChanged;
	}
	
	private void HandleSoundChanged()
	{
		source.enabled = UserSettings.SoundEnabled;
	}
	
	private void OnDestroy()
	{
		Unsubscribe();
	}
}
