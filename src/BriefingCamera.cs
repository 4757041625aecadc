using UnityEngine;

/// <summary>
/// Spins around Y by a fixed amount each frame, so the speed depends on frame rate, then hides
/// itself after lifeTime seconds.
/// </summary>
public class BriefingCamera : MonoBehaviour 
{
	public float yRotationSpeed=1;
	public float lifeTime=5;
	// Use this for initialization
	void Start () 
	{
		Invoke("deactivateMe" , lifeTime);

	}
	
	// Update is called once per frame
	void Update ()
	{
		transform.localEulerAngles+=new Vector3(0 , yRotationSpeed , 0);
	}

	void deactivateMe()
	{
		gameObject.SetActive(false);
	}
}
