/*
 * Writes the requested screen into the sibling PlayMaker FSM's RequestedState variable and fires
 * RUNSWITCH. pm is looked up in Start, so UpdateScreen needs Start to have run first.
 */
using UnityEngine;
using HutongGames.PlayMaker;

public class ChangeBattleScreen : MonoBehaviour {
	PlayMakerFSM pm;
	// Use this for initialization
	void Start () {
		pm = this.GetComponent<PlayMakerFSM> ();
	}

	public void UpdateScreen(int i){
		FsmInt newScreen = pm.FsmVariables.FindFsmInt ("RequestedState");
		newScreen.Value = i;
		pm.SendEvent ("RUNSWITCH");
	}
}
