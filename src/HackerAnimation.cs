/*
 * Maps the hackerAnimation enum onto the Animator integer parameter CurrentState, from 1 for Idle
 * to 5 for StrafeRight. Callers set hackerCurrentAnimationState and then call playAnimation. Die
 * instead disables the Animator, which freezes the pose.
 */
using UnityEngine;

public class HackerAnimation : MonoBehaviour 
{
	public Animator myAnimator;
	public enum hackerAnimation
	{
		Idle,
		Aim,
		Shoot,
		StrafeLeft,
		StrafeRight,
		Die
	}
	public hackerAnimation hackerCurrentAnimationState;
	// Use this for initialization
	void Start () 
	{
		// Replaces any inspector value with this object's Animator; the Animator is switched on
		// 0.1 s later.
		myAnimator=GetComponent<Animator>();
		Invoke("enableAnimator" , 0.1f);
	}
	void enableAnimator()
	{
		myAnimator.enabled=true;
	}
	// Update is called once per frame
	void Update () 
	{
	
	}
	public void playAnimation()
	{
		if(hackerCurrentAnimationState==hackerAnimation.Idle)
		{
			myAnimator.SetInteger("CurrentState" , 1);
		}
		else if (hackerCurrentAnimationState==hackerAnimation.Aim)
		{
			myAnimator.SetInteger("CurrentState" , 2);
		}
		else if (hackerCurrentAnimationState==hackerAnimation.Shoot)
		{
			myAnimator.SetInteger("CurrentState" , 3);
		}
		else if (hackerCurrentAnimationState==hackerAnimation.StrafeLeft)
		{
			myAnimator.SetInteger("CurrentState" , 4);
		}
		else if (hackerCurrentAnimationState==hackerAnimation.StrafeRight)
		{
			myAnimator.SetInteger("CurrentState" , 5);
		}
		else if (hackerCurrentAnimationState==hackerAnimation.Die)
		{
			disableAnimator();
		}
	}
	public void disableAnimator()
	{
		myAnimator.enabled=false;
	}
}
