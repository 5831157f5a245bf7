/*
 * Self-destroying looping sound that stops its AudioSource when AudioManager raises KillLoop with
 * its LoopName, or KillAllLoops for all loops. It subscribes only while enabled.
 */
using UnityEngine;

public class AudioFXLoop : MonoBehaviour {
	
	public string LoopName;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable(){
		AudioManager.KillLoop+=Kill;
		AudioManager.KillAllLoops+=KillOverride;
	}

	void OnDisable(){
		AudioManager.KillLoop -= Kill;
		AudioManager.KillAllLoops -= KillOverride;
	}

	public void Init(string lname){
		LoopName = lname;
	}

	public void Kill(string lname){
		if (lname == LoopName) {
			this.GetComponent<AudioSource>().Stop();
			Destroy (this.gameObject);
		}
	}

	public void KillOverride(){
		this.GetComponent<AudioSource>().Stop();
		Destroy (this.gameObject);		
	}
}
