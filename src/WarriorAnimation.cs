/*
 * Drives this object's Animator from warriorCurrentAnimationState. playAnimation sends Idle, Aim
 * and Shoot as 1, 2 and 3 in the integer parameter CurrentState. Die disables the Animator
 * instead, and Start enables it 0.1 seconds after fetching it.
 */
using UnityEngine;

public class WarriorAnimation : MonoBehaviour 
{
	public Animator myAnimator;
	public enum warriorAnimation
	{
		Idle,
		Aim,
		Shoot,
		Die
	}
	public warriorAnimation warriorCurrentAnimationState;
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
	public void playAnimation()
	{
		if(warriorCurrentAnimationState==warriorAnimation.Idle)
		{
			myAnimator.SetInteger("CurrentState" , 1);
		}
		else if (warriorCurrentAnimationState==warriorAnimation.Aim)
		{
			myAnimator.SetInteger("CurrentState" , 2);
		}
		else if (warriorCurrentAnimationState==warriorAnimation.Shoot)
		{
			myAnimator.SetInteger("CurrentState" , 3);
		}
		else if (warriorCurrentAnimationState==warriorAnimation.Die)
		{
			disableAnimator();
		}
	}
	public void disableAnimator()
	{
		myAnimator.enabled=false;
	}
}
