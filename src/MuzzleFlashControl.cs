/*
 * Spawns muzzle flashes for a soldier while its animation is Shoot. For each shot taken while the
 * enemy script reports the player fully visible, it asks MissionManager to damage the player. Run
 * or Aim re-arms the first-shot wait, and Die hides this object.
 */
using UnityEngine;

public class MuzzleFlashControl : MonoBehaviour 
{
	public SoldierAnimation m_animationComponent;

	public GameObject muzzleFlashPrefab;

	public MissionManager m_MissionManagerScript;

	public Enemy m_AI_Script;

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
		if(m_animationComponent.soldierCurrentAnimationState==SoldierAnimation.soldierAnimation.Die)
		{
			this.gameObject.SetActive(false);
		}
		else if(m_animationComponent.soldierCurrentAnimationState==SoldierAnimation.soldierAnimation.Shoot)
		{
			if(fireDelay==true)
			{
				fireDelay=false;
				// The first shot comes two fireRate intervals after entering Shoot (1 s at 0.5);
				// later shots come every fireRate.
				currentFire=Time.time + fireRate*2;
			}
			if(Time.time>currentFire)
			{
				currentFire=Time.time+fireRate;
				GameObject muzzleFlashGO;
				muzzleFlashGO=Instantiate(muzzleFlashPrefab,this.transform.position,this.transform.rotation) as GameObject;
				// The flash is parented and zeroed so it sits on the muzzle and moves with it.
				muzzleFlashGO.transform.parent=this.gameObject.transform;
				muzzleFlashGO.transform.localPosition=new Vector3(0,0,0);
				muzzleFlashGO.transform.localEulerAngles=new Vector3(0,0,0);

				if(m_AI_Script.isPlayerCompleteVisible==true)
				{
					m_MissionManagerScript.reducePlayerHealth();
				}


			}
		}
		else if(m_animationComponent.soldierCurrentAnimationState==SoldierAnimation.soldierAnimation.Run || 
		        m_animationComponent.soldierCurrentAnimationState==SoldierAnimation.soldierAnimation.Aim)
		{
			fireDelay=true;
		}
	}
}
