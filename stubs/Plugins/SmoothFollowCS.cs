// Stand-in for the follow camera script (SmoothFollowCS): stays behind and above its target, looking at it.
using UnityEngine;

public class SmoothFollowCS : MonoBehaviour
{
	public Transform target;
	public float distance = 10.0f;
	public float height = 5.0f;

	void LateUpdate()
	{
		if (target == null)
		{
			return;
		}
		transform.position = target.position - target.forward * distance + new Vector3(0.0f, height, 0.0f);
		transform.LookAt(target.position);
	}
}
