/*
 * Animator state behaviour that resets the named triggers on state enter and exit, so a trigger
 * set earlier cannot fire a later transition by surprise.
 */
using UnityEngine;

public class FSMClearSignal : StateMachineBehaviour
{

	public string[] clearAtEnter;
	public string[] clearAtExit;

	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		for (int i = 0; i < clearAtEnter.Length; i++) {
			string signal = clearAtEnter[i];
			animator.ResetTrigger(signal);
		}
	}

	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		for (int i = 0; i < clearAtExit.Length; i++) {
			string signal = clearAtExit[i];
			animator.ResetTrigger(signal);
		}
	}
}
