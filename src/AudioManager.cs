using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AudioManager : MonoBehaviour {

	public enum AudioType { bg, fx }

	public static AudioManager Instance;
	public static System.Action<string> KillLoop;
	public static System.Action KillAllLoops;

	public AudioSource Music;
	public AudioSource FadeMusic;
	public AudioSource FX;

	// Background and effect clips are numbered apart.
	Dictionary<int, AudioClip> bgClips = new Dictionary<int, AudioClip> ();
	Dictionary<int, AudioClip> fxClips = new Dictionary<int, AudioClip> ();

	void Awake(){
		Instance = this;
	}

	Dictionary<int, AudioClip> Clips(AudioType type){
		return (type == AudioType.bg) ? bgClips : fxClips;
	}

	public void AddClip(int id, string clipName, AudioType type){
		Clips (type)[id] = Resources.Load<AudioClip> ("Audio/" + clipName);
	}

	public void PlayClip(int id, AudioType type, float volume){
		AudioSource source = (type == AudioType.bg) ? Music : FX;
		source.clip = Clips (type)[id];
		source.volume = volume;
		source.Play ();
	}

	public void CrossFade(int id, float time){
		StartCoroutine (crossfade (id, time));
	}

	/// <summary>
	/// Swaps the two sources, then fades the new background in on one while the playing one fades out on the other.
	/// </summary>
	IEnumerator crossfade(int id, float time){
		AudioSource from = Music;
		Music = FadeMusic;
		FadeMusic = from;
		Music.clip = bgClips[id];
		Music.volume = 0f;
		Music.Play ();
		for (float t = 0f; t < time; t += Time.deltaTime) {
			Music.volume = t / time;
			from.volume = 1f - t / time;
			yield return null;
		}
		Music.volume = 1f;
		from.Stop ();
	}
}
