/*
 * Asks DataManager to update its meter each time the animator enters the state this behaviour is
 * attached to.
 */
using UnityEngine;
using HutongGames.PlayMaker;

public class BattleButtonCheck : StateMachineBehaviour
{
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) 
	{
		DataManager.Instance.UpdateMeter ();
	}
}
