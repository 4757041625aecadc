/*
 * Runs the firing loop for the SteelAnimation villain. While Shoot lasts, it spawns a flash and
 * calls reducePlayerHealth every fireRate seconds after a first wait. Aim re-arms that wait, and
 * Die hides the object.
 */
using UnityEngine;

public class MuzzleFlashControl_Viillain3 : MonoBehaviour 
{
	public SteelAnimation m_animationComponent;
	
	public GameObject muzzleFlashPrefab;
	
	public MissionManager m_MissionManagerScript;
	
	private float currentFire;
	public float fireRate=0.5f;
	public bool fireDelay=true;
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(m_animationComponent.steelCurrentAnimationState==SteelAnimation.steelAnimation.Die)
		{
			this.gameObject.SetActive(false);
		}
		else if(m_animationComponent.steelCurrentAnimationState==SteelAnimation.steelAnimation.Shoot)
		{
			if(fireDelay==true)
			{
				fireDelay=false;
				// The first shot waits twice fireRate, 1 s at the default.
				currentFire=Time.time + fireRate*2;
			}
			if(Time.time>currentFire)
			{
				currentFire=Time.time+fireRate;
				// When the mission isn't Playing, the shot is skipped but its slot is still used
				// up.
				if(m_MissionManagerScript.CurrentMissionState==MissionManager.MissionState.Playing)
				{
					GameObject muzzleFlashGO;
					muzzleFlashGO=Instantiate(muzzleFlashPrefab,this.transform.position,this.transform.rotation) as GameObject;
					muzzleFlashGO.transform.parent=this.gameObject.transform;
					muzzleFlashGO.transform.localPosition=new Vector3(0,0,0);
					muzzleFlashGO.transform.localEulerAngles=new Vector3(0,0,0);
					m_MissionManagerScript.reducePlayerHealth();
				}
			}
		}
		else if(m_animationComponent.steelCurrentAnimationState==SteelAnimation.steelAnimation.Aim)
		{
			fireDelay=true;
		}
	}
}
