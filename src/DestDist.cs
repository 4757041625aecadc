using UnityEngine;

/// <summary>
/// One-shot trigger: when the player comes within distance, it starts the villain fight and
/// deactivates itself.
/// </summary>
public class DestDist : MonoBehaviour
{

	public GameObject playerObj;
	public MissionManager  mManager;
	public float distance=4;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Vector3.Distance(transform.position, playerObj.transform.position) < distance)
		{
			onReachingDestination();
			// Deactivating the object stops Update, so the fight is enabled only once.
			gameObject.SetActive(false);
		}
	}

	void onReachingDestination()
	{
		mManager.enableVillainFightObjects();
	}
}
