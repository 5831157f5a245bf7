/*
 * Entering the attached state clears attack triggers attack1 to attack4, so triggers set earlier
 * cannot fire a transition later.
 */
using UnityEngine;
using HutongGames.PlayMaker;

public class PrisaliaClearAttacks : StateMachineBehaviour
{
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) 
	{
		animator.ResetTrigger ("attack1");
		animator.ResetTrigger ("attack2");
		animator.ResetTrigger ("attack3");
		animator.ResetTrigger ("attack4");
	}

}
