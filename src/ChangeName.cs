using UnityEngine;

public class ChangeName : MonoBehaviour {

	public static System.Action MoreSpeed;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ChangeThisName(string s){
		this.gameObject.name = s;
	}

	/// <summary>
	/// Spawns a new claw effect at this object's position on each call.
	/// </summary>
	public void HitClaw(){
		GameObject Claw = Instantiate (Resources.Load("FX/miniClawBase")) as GameObject;
		Claw.transform.position = this.transform.position;
	}

	/// <summary>
	/// Checks for listeners first, since calling a null action would throw.
	/// </summary>
	public void IncreaseSpeed(){
		if (MoreSpeed != null) {
			MoreSpeed();
		}
	}
}
