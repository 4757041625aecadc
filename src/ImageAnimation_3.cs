/*
 * Same Animator driver: CurrentState becomes 1 for the open animation and 2 for the close
 * animation.
 */
using UnityEngine;

public class ImageAnimation_3 : MonoBehaviour 
{
	public Animator mAnimator;

	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}

	public void playOpenAnimation()
	{
		mAnimator.SetInteger ("CurrentState", 1);
	}

	public void playCloseAnimation()
	{
		mAnimator.SetInteger ("CurrentState", 2);
	}
}
