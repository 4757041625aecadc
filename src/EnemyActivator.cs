using UnityEngine;

public class EnemyActivator : MonoBehaviour
{
	public EnemySightingIntelligence otherSightingScript;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	/// <summary>
	/// Receiver for the SendMessage "activateOther"; it forwards to another enemy's sighting
	/// trigger.
	/// </summary>
	public void activateOther()
	{
		otherSightingScript.activateMe();
	}
}
