/*
 * Each frame, shows the tagged weapon's object only while the Player is closer than dd; at exactly
 * dd it stays hidden.
 */
using UnityEngine;

public class PickUpWeapons : MonoBehaviour {

	public GameObject player;

	public float dd;

	public GameObject w;

	// Use this for initialization
	void Start () {
	
		// Both lookups run once, so objects tagged later are not picked up.
		player = GameObject.FindGameObjectWithTag("Player");

		w = GameObject.FindGameObjectWithTag("Weapon");
	}
	
	// Update is called once per frame
	void Update () {
		float dis = Vector3.Distance(transform.position,player.transform.position);
		if(dis < dd)
		{
			w.GetComponent<Weapon>().weapon.SetActive(true);
			Debug.Log("aaaa");
		}
		else
			w.GetComponent<Weapon>().weapon.SetActive(false);
	}
}
