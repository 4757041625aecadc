using UnityEngine;

public class MultiEnemyEnabler : MonoBehaviour 
{
	public GameObject[] enemies;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	/// <summary>
	/// A one-time trigger: it turns itself off after activating its enemies, so it cannot fire
	/// again.
	/// </summary>
	void OnTriggerEnter(Collider obj)
	{
		if(obj.tag=="Player")
		{
			for (int i=0; i<enemies.Length; i++) 
			{
				enemies[i].SetActive(true);
			}

			this.gameObject.SetActive(false);
		}
	}

	void enableOtherEnemy()
	{
		for (int i=0; i<enemies.Length; i++) 
		{
			enemies[i].SetActive(true);
		}
	}
}
