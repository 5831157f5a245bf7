/*
 * Entering the attached state raises resetSpecial, but only while the animator bool InSpecial is
 * true.
 */
using UnityEngine;
using HutongGames.PlayMaker;

public class PrisaliaClearSpecial : StateMachineBehaviour
{
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) 
	{
		if (animator.GetBool ("InSpecial")) {
			animator.SetTrigger ("resetSpecial");
		}
	}
}
