/*
 * Keeps the PlayMaker FSM bool InAttack on the animated object true while the animator is in the
 * attached state. It sets the bool on entry and clears it on exit.
 */
using UnityEngine;
using HutongGames.PlayMaker;

public class PrisaliaAttackCheck : StateMachineBehaviour
{
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) 
	{
		PlayMakerFSM pm_play		=	animator.gameObject.GetComponent<PlayMakerFSM>();
		pm_play.FsmVariables.GetFsmBool("InAttack").Value		=	true;
	}
	
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) 
	{
		PlayMakerFSM pm_play		=	animator.gameObject.GetComponent<PlayMakerFSM>();
		pm_play.FsmVariables.GetFsmBool("InAttack").Value		=	false;
	}
}
