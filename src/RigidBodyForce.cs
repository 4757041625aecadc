/*
 * A projectile that detaches from its parent, gets a single push of moveForce along its forward
 * axis, and is destroyed after 1.5 s or on its first trigger contact.
 */
using UnityEngine;

public class RigidBodyForce : MonoBehaviour 
{
	public MissionManager m_MissionManagerScript;

	
	public float moveForce=100.0f;

	// Use this for initialization
	void Awake () 
	{
		m_MissionManagerScript=GameObject.FindGameObjectWithTag("MissionManager").GetComponent<MissionManager>();
	}
	
	// Use this for initialization
	void Start () 
	{
		this.transform.parent=null;
		// AddForce in the default Force mode acts for one physics step only, so the resulting
		// speed depends on the Rigidbody's mass.
		this.gameObject.GetComponent<Rigidbody>().AddForce(this.transform.forward * moveForce);
		Destroy(this.gameObject,1.5f);
	}

	void OnTriggerEnter(Collider obj)
	{
		// Every branch destroys the projectile; contact with the player only adds a log line
		// first.
		if(obj.tag!="Player")
		{
			Destroy(this.gameObject);
		}

		else if(obj.tag=="Player")
		{
			print("Steel Reduce Health");
			Destroy(this.gameObject);
		}
		else
		{
			Destroy(this.gameObject);
		}
	}
	

	void Updates()
	{
		RaycastHit hit;
		if (Physics.Raycast(this.transform.position, this.transform.forward, out hit, 4.0f))
		{
			Debug.DrawRay(this.transform.position, this.transform.forward * 4, Color.red);
			print("Bullet will hit "+hit.collider.gameObject.tag);

			if(hit.collider.gameObject.tag!="Player")
			{
				Destroy(this.gameObject);

			}
		}
	}					

}
