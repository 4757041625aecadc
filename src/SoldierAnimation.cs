/*
 * Drives a soldier's Animator. A caller sets soldierCurrentAnimationState and then calls
 * playAnimation, which writes a number to the integer parameter CurrentState or, for Die, disables
 * the Animator. Start takes the Animator from this object, replacing any set in the inspector, and
 * enables it 0.1 seconds later.
 */
using UnityEngine;

public class SoldierAnimation : MonoBehaviour 
{
	public Animator myAnimator;
	public enum soldierAnimation
	{
		Idle,
		Walk,
		Run,
		Aim,
		Shoot,
		Die
	}
	public soldierAnimation soldierCurrentAnimationState;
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
	/// The number sent is the enum value plus one, so Run, with value 2, sends 3.
	/// </summary>
	public void playAnimation()
	{
		if(soldierCurrentAnimationState==soldierAnimation.Idle)
		{
			myAnimator.SetInteger("CurrentState" , 1);
		}
		else if (soldierCurrentAnimationState==soldierAnimation.Walk)
		{
			myAnimator.SetInteger("CurrentState" , 2);
		}
		else if (soldierCurrentAnimationState==soldierAnimation.Run)
		{
			myAnimator.SetInteger("CurrentState" , 3);
		}
		else if (soldierCurrentAnimationState==soldierAnimation.Aim)
		{
			myAnimator.SetInteger("CurrentState" , 4);
		}
		else if (soldierCurrentAnimationState==soldierAnimation.Shoot)
		{
			myAnimator.SetInteger("CurrentState" , 5);
		}
		else if (soldierCurrentAnimationState==soldierAnimation.Die)
		{
			disableAnimator();
		}
	}
	public void disableAnimator()
	{
		myAnimator.enabled=false;
	}
}
