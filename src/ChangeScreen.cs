/*
 * Switches screens by writing the global PlayMaker int ScreenState and sending RUNSWITCH to this
 * object's FSM. Static Change forwards to Instance.
 */
using UnityEngine;
using HutongGames.PlayMaker;

public class ChangeScreen : MonoBehaviour {
	public static ChangeScreen Instance;

	void Awake(){
		Instance = this;
		GAnalytics.SendScreen (GAnalytics.GameScreens.Startup);
	}

	void Update(){
		// Escape from screens 1, 3, 4 or 8 goes to 0, and from 0 goes to 8. Any other screen
		// ignores Escape.
		if (Input.GetKeyUp (KeyCode.Escape)) {
			FsmInt check=FsmVariables.GlobalVariables.FindFsmInt("ScreenState");
			int destination=-1;
			switch (check.Value){
			case 0:
				destination=8;
				break;

			case 1:
				destination=0;
				break;

			case 8:
				destination=0;
				break;

			case 3:
				destination=0;
				break;
			case 4:
				destination=0;
				break;
			}
			if (destination!=-1){
				UpdateScreen(destination);
			}
		}
	}

	public void UpdateScreen(int i){
		FsmInt newScreen=FsmVariables.GlobalVariables.FindFsmInt("ScreenState");
		newScreen.Value=i;
		// Only screens 0, 1 and 2 send an analytics screen event; the FSM switch happens for every
		// value.
		switch (i) {
		case 0:
			GAnalytics.SendScreen(GAnalytics.GameScreens.MainMenu);
			break;
			
		case 1:
			GAnalytics.SendScreen(GAnalytics.GameScreens.Shop);
			break;
			
		case 2:
			GAnalytics.SendScreen(GAnalytics.GameScreens.Battle);
			break;
		}
		this.GetComponent<PlayMakerFSM>().SendEvent("RUNSWITCH");
	}

	public static void Change(int i){
		Instance.UpdateScreen (i);
	}

	public void QuitGame(){
		Application.Quit ();
	}
}
