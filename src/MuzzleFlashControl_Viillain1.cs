/*
 * Runs the same firing loop for the HackerAnimation villain. While Shoot lasts, it fires every
 * fireRate seconds after a first wait, spawning a flash and calling reducePlayerHealth without a
 * visibility check. Aim and both strafes re-arm the wait, and Die hides the object.
 */
using UnityEngine;

public class MuzzleFlashControl_Viillain1 : MonoBehaviour
{
	public HackerAnimation m_animationComponent;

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
		if(m_animationComponent.hackerCurrentAnimationState==HackerAnimation.hackerAnimation.Die)
		{
			this.gameObject.SetActive(false);
		}
		else if(m_animationComponent.hackerCurrentAnimationState==HackerAnimation.hackerAnimation.Shoot)
		{
			if(fireDelay==true)
			{
				fireDelay=false;
				// Entering Shoot waits two fireRate intervals (1 s at the default) before the
				// first shot.
				currentFire=Time.time + fireRate*2;
			}
			if(Time.time>currentFire)
			{
				currentFire=Time.time+fireRate;
				// The shot's time slot is used up even when the mission isn't Playing, so shots
				// during a pause or revive are skipped, not saved for later.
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
		else if(m_animationComponent.hackerCurrentAnimationState==HackerAnimation.hackerAnimation.Aim || 
		        m_animationComponent.hackerCurrentAnimationState==HackerAnimation.hackerAnimation.StrafeLeft ||
		        m_animationComponent.hackerCurrentAnimationState==HackerAnimation.hackerAnimation.StrafeRight)
		{
			fireDelay=true;
		}
	}
}
