using UnityEngine;

/// <summary>
/// While canZoom is true, eases the field of view toward zoomFOV; it never reverts on its own.
/// </summary>
public class CameraZoom : MonoBehaviour 
{

	public Camera myCamera;
	public bool canZoom;
	public float zoomFOV=25;
	public float zoomSpeed=2;

	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
		if(canZoom)
		{
			// Lerping from the current value gives an exponential ease that approaches but never
			// exactly reaches zoomFOV.
			myCamera.fieldOfView=Mathf.Lerp(myCamera.fieldOfView , zoomFOV , Time.deltaTime*zoomSpeed);
		}
	}



}
