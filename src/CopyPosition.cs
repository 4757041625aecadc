using UnityEngine;

/// <summary>
/// Follows the target on X and Z only and keeps its own height, as a top-down minimap camera would.
/// </summary>
public class CopyPosition : MonoBehaviour 
{

	public Transform target;

	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
		gameObject.transform.position=new Vector3 (target.transform.position.x, gameObject.transform.position.y, target.transform.position.z);
	}
}
