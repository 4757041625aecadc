using UnityEngine;

/// <summary>
/// Shows the destination once totalEnemies drops to destinationCountCheck; canCheck makes that
/// happen only once.
/// </summary>
public class M4Destinantion : MonoBehaviour 
{

	public MissionManager mManager;
	public GameObject destination;
	public int destinationCountCheck=1;
	bool canCheck=true;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(mManager.totalEnemies==destinationCountCheck && canCheck)
		{
			destination.SetActive(true);
			canCheck=false;
		}
	}
}
