/*
 * Entering a state tagged spcStart sets InSpecial and sets charstate to 2. Leaving spcEnd clears
 * InSpecial and RunSpecial.
 */
using UnityEngine;
using HutongGames.PlayMaker;

public class PrisaliaSwitchState : StateMachineBehaviour
{
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) 
	{
		if (stateInfo.IsTag ("spcStart")) {
			animator.SetBool ("InSpecial", true);
			animator.SetInteger ("charstate", 2);
		}
	}

	override public void OnStateExit (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (stateInfo.IsTag ("spcEnd")) {
			animator.SetBool ("InSpecial", false);
			animator.ResetTrigger ("RunSpecial");
		}
		// Runs on every exit, whatever the tag, so charstate returns to 1 even when leaving
		// spcStart.
		animator.SetInteger ("charstate", 1);
		
	}
}
