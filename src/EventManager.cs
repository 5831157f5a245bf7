/*
 * Static forwarders that pass audio requests to the AudioManager stored by its Awake, so that
 * Awake must have run first.
 */
using UnityEngine;

public class EventManager {

	public static void Audio_AddClip(int id, string clipName, AudioManager.AudioType type){
		AudioManager.Instance.AddClip (id, clipName, type);
	}

	public static void Audio_PlayClip(int id, AudioManager.AudioType type, float volume){
		AudioManager.Instance.PlayClip (id, type, volume);
	}

	public static void Audio_CrossFade(int id, float time){
		AudioManager.Instance.CrossFade (id, time);
	}
}
