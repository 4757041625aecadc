/*
 * Acts as a one-shot alert for its Enemy. When a Player-tagged collider enters, or another enemy's
 * activator calls activateMe, it calls onPlayerSeen, sends activateOther to chain the alert if
 * activateOthers is set, and deactivates its own object. It also deactivates once its enemy dies.
 */
using UnityEngine;

public class EnemySightingIntelligence : MonoBehaviour 
{
	public Enemy m_AIScript;
	public bool isActive;
	[Space(15)]
	[Tooltip("This will Activate other Enemies if the current Enemy get Activated")]
	public bool activateOthers;


	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{

		if(!m_AIScript.isAlive)
		{
			this.gameObject.SetActive(false);
		}
	}
	void OnTriggerEnter(Collider obj)
	{
		if(obj.tag=="Player")
		{
			print ("Player sighted !!");
			print ("Enemy 1 collided with " + obj.tag);
			isActive=true;
			m_AIScript.onPlayerSeen();
			if(activateOthers)
			{
				gameObject.transform.SendMessage("activateOther" , SendMessageOptions.DontRequireReceiver);
			}
			this.gameObject.SetActive(false);
		}
	}
	public void activateMe()
	{
		// isActive makes a second activation do nothing.
		if(!isActive)
		{
			isActive=true;
			m_AIScript.onPlayerSeen();
			if(activateOthers)
			{
				gameObject.transform.SendMessage("activateOther" , SendMessageOptions.DontRequireReceiver);
			}
			this.gameObject.SetActive(false);
		}
	}
}
