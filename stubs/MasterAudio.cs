// Small working replacement for the Master Audio asset (not the asset itself). There is no sound
// device: what would be heard is written to standard output, with the volume it would have.
using System;
using UnityEngine;

public class MasterAudio : MonoBehaviour {

	public static void PlaySound(string sType){
		Console.WriteLine("MasterAudio: sound " + sType + " at volume " + PersistentAudioSettings.MixerVolume);
	}

	/// <summary>
	/// Plays the named clip on the "PlaylistController" object's playlist.
	/// </summary>
	public static void TriggerPlaylistClip(string clipName){
		GameObject.Find("PlaylistController").GetComponent<PlaylistController>().CurrentPlaylistClip = new AudioClip { name = clipName };
		Console.WriteLine("MasterAudio: music " + clipName + " at volume " + PersistentAudioSettings.MusicVolume);
	}
}

public class PlaylistController : MonoBehaviour {
	public AudioClip CurrentPlaylistClip;
}

public static class PersistentAudioSettings {
	public static float MusicVolume = 1;
	public static float MixerVolume = 1;
}
