/*
 * Drives this object's Animator from steelCurrentAnimationState. playAnimation turns the state
 * into the integer parameter CurrentState, or disables the Animator for Die. Start fetches the
 * Animator and enables it 0.1 seconds later.
 */
using UnityEngine;

public class SteelAnimation : MonoBehaviour 
{
	public Animator myAnimator;
	public enum steelAnimation
	{
		Idle,
		Aim,
		Shoot,
		Die
	}
	public steelAnimation steelCurrentAnimationState;
	// Use this for initialization
	void Start () 
	{
		myAnimator=GetComponent<Animator>();
		Invoke("enableAnimator" , 0.1f);
	}
	void enableAnimator()
	{
		myAnimator.enabled=true;
	}
	/// <summary>
	/// Once Die has disabled the Animator, later calls only set the parameter, because nothing here
	/// enables it again.
	/// </summary>
	public void playAnimation()
	{
		if(steelCurrentAnimationState==steelAnimation.Idle)
		{
			myAnimator.SetInteger("CurrentState" , 1);
		}
		else if (steelCurrentAnimationState==steelAnimation.Aim)
		{
			myAnimator.SetInteger("CurrentState" , 2);
		}
		else if (steelCurrentAnimationState==steelAnimation.Shoot)
		{
			myAnimator.SetInteger("CurrentState" , 3);
		}
		else if (steelCurrentAnimationState==steelAnimation.Die)
		{
			disableAnimator();
		}
	}
	public void disableAnimator()
	{
		myAnimator.enabled=false;
	}
}
