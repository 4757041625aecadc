/*
 * Drives an Animator through its CurrentState integer: playOpenAnimation sets it to 1 and
 * playCloseAnimation sets it to 2.
 */
using UnityEngine;

public class ImageAnimation : MonoBehaviour 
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
