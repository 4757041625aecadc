/*
 * Grows a blood decal: it starts at intialSize, and two seconds after it is enabled it scales up
 * by sizeIncSpeed every 0.01 s until the next step would pass maxSize.
 */
using UnityEngine;

public class BloodPlane : MonoBehaviour
{
	
	public float intialSize=0.1f;
	public float maxSize=0.25f;
	public float sizeIncSpeed=0.005f;

	// Use this for initialization
	void Start () 
	{

		transform.localScale= new Vector3(intialSize , intialSize , intialSize);
	}
	void OnEnable()
	{

		Invoke("increaseSize",2);
	}

	void increaseSize()
	{
		if(transform.localScale.x<=maxSize-sizeIncSpeed)
		{
			transform.localScale+=new Vector3(sizeIncSpeed , sizeIncSpeed , sizeIncSpeed);
			Invoke("increaseSize" , 0.01f);
		}
	}
}
