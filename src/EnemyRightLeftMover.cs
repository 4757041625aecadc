/*
 * Slides the enemy sideways: moveRight or moveLeft set a speed of maxMovment units per second
 * along local x, and a chained Invoke brings it one unit closer to zero every 0.2 s; with 10 the
 * slide fades out over 2 s.
 */
using UnityEngine;

public class EnemyRightLeftMover : MonoBehaviour 
{
	float movementAmount;
	public float maxMovment=10;
	public SoldierAnimation m_animationPlayer;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		transform.Translate(movementAmount*Time.deltaTime, 0, 0);

	}
	public void moveRight()
	{
		movementAmount=maxMovment;
		zeroMovement1();
	}
	public void moveLeft()
	{
		movementAmount=-maxMovment;
		zeroMovement2();
	}
	void zeroMovement1()
	{
		if(movementAmount>0)
		{
			movementAmount--;
			Invoke("zeroMovement1" , 0.2f);
		}
	}
	
	void zeroMovement2()
	{
		if(movementAmount<0)
		{
			movementAmount++;
			Invoke("zeroMovement2" , 0.2f);
		}
	}
}
