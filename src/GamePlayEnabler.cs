/*
 * Tells the MissionManager to disable the entry-scene objects delay seconds after Start.
 */
using UnityEngine;

public class GamePlayEnabler : MonoBehaviour 
{

	public MissionManager mManger;
	public float delay=6;

	// Use this for initialization
	void Start ()
	{
		Invoke("enableGamePlay", delay);
	}

	void enableGamePlay()
	{
		mManger.disableEntrySceneObjects();
	}
}
