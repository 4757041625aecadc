using UnityEngine;

/// <summary>
/// Turns this transform toward the target every frame while enabled. Enemy enables it on its eye
/// objects so their rays point at the player.
/// </summary>
public class LookAtObject : MonoBehaviour 
{
	public Transform target;

	// Update is called once per frame
	void Update () 
	{
		if(target!=null)
		{
			transform.LookAt(target.position);
		}
	}
}
