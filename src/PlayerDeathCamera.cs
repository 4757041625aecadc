using UnityEngine;

public class PlayerDeathCamera : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		// Detaching keeps the camera in the scene when the player's root object is deactivated.
		this.transform.parent=null;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
