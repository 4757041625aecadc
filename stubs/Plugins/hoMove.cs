// Stand-in for the waypoint mover asset (hoMove): moves its transform along waypoints at speed.
using UnityEngine;

public class hoMove : MonoBehaviour
{
	public float speed = 3.0f;
	public Transform[] waypoints;

	private int current;
	private bool paused;

	void Update()
	{
		if (paused || waypoints == null)
		{
			return;
		}
		float step = speed * Time.deltaTime;
		// Several close waypoints may be passed in one frame; the path ends at the last one.
		while (current < waypoints.Length && step > 0.0f)
		{
			Transform wp = waypoints[current];
			if (wp == null)
			{
				current++;
				continue;
			}
			Vector3 to = wp.position - transform.position;
			float d = Vector3.Distance(wp.position, transform.position);
			if (d <= step)
			{
				transform.position = wp.position;
				step -= d;
				current++;
			}
			else
			{
				transform.position = transform.position + to * (step / d);
				step = 0.0f;
			}
		}
	}

	public void Pause()
	{
		paused = true;
	}

	public void Resume()
	{
		paused = false;
	}
}
