/*
 * Drives one enemy soldier through a state machine that Update evaluates each frame. Idle patrols
 * between random points of AllDestinations, Chasing runs the NavMeshAgent toward
 * currentDestination, Attack faces the player and raycasts to choose between the shoot and aim
 * animations, and UnHiding probes sideways for free space and strafes. onPlayerSeen, called by
 * EnemySightingIntelligence, switches from patrol to chase. onHit ends the machine by disabling
 * navigation and reporting to MissionManager. Each animation change sets SoldierAnimation's state
 * field and then calls playAnimation.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
	[Header("General Properties")]
	[Space(10)]
	public currentState enemyCurrentState;
	
	public enum currentState
	{
		Idle,
		Chasing,
		Attack,
		UnHiding
	}
	public enum attackType
	{
		ChasingAttack,
		DistantAttack
	}
	[Tooltip("The AttackDistance Should be rechecked if the 'DistantAttack' is used.")]
	public attackType enemyAttackType;
	/// <summary>
	/// Only onHit clears this flag; Update, onHit and onHeadShot check it, and
	/// EnemyActivatorOnDeath and EnemySightingIntelligence poll it to react to the death.
	/// </summary>
	public bool isAlive=true;
	public bool dropWeapon;
	public bool destroyOnDeath;
	public float destroyTime=10;

	/// <summary>
	/// Patrol picks a random element, so an empty array throws in SelectFirstDest; DistantAttack
	/// also uses element 0 as its firing position.
	/// </summary>
	[Tooltip("If you want the character to remain static at a point , then just assign that point only in the array.")]
	public Transform[] AllDestinations;
	[HideInInspector]
	public Transform currentDestination;
	UnityEngine.AI.NavMeshAgent m_navMeshAgent;
	/// <summary>
	/// Set when a patrol point is picked and cleared on arrival, so only one delayed pick is
	/// scheduled per point.
	/// </summary>
	bool getInDestSelection;
	EnemyRightLeftMover m_sideMoverScript;
	/// <summary>
	/// Each of these keeps the last result of its raycast: a ray that hits nothing leaves the flag
	/// as it was.
	/// </summary>
	bool isPlayerVisible1;
	bool isPlayerVisible2;
	public bool isPlayerCompleteVisible;

	[Header("Patrolling Properties")]
	[Space(10)]
	public float walkSpeed=1.4f;
	public float stoppingDistance=1;
	public float patrolPointLeastDelay=1f;
	public float patrolPointMostDelay=2f;
	[Header("Chase & Attack Properties")]
	[Space(10)]
	public float runSpeed=7;
	[Tooltip("The AttackDistance Should be 1 if the 'DistantAttack' is used.")]
	public float attackDistance=15;
	[Tooltip("Use this Distance only if you have choosen 'DISTANT ATTACK' in 'ATTACK TYPE'.")]
	public float raycastDistance=50;
	[Header("Audios")]
	[Space(10)]
	public AudioClip[] deathSoundClips;
	[Header("Refrence Properties")]
	[Space(10)]
	public GameObject FPS_Player;
	public int helperObjectCounter;
	public Transform attackLookAtTarget;
	public SoldierAnimation m_animationPlayer;
	public GameObject m_raycastObject1;
	public GameObject m_raycastObject2;
	public GameObject m_raycastObjectCentre;
	public GameObject[] sideRaycastObjects;
	public MissionManager managerScript;
	public GameObject bloodPlane;
	public GameObject M4GunRef;
	public HeadShotText myHeadTextScript;
	public Transform actionCamTarget;
	/// <summary>
	/// Blocks re-entering UnHiding for 5 seconds after sight is lost; waitReseter clears it, and
	/// onPlayerSeen clears it too.
	/// </summary>
	bool waitForTime;
	void Awake()
	{
		m_navMeshAgent=GetComponent<UnityEngine.AI.NavMeshAgent>();
		m_sideMoverScript=GetComponent<EnemyRightLeftMover>();
	}

	// Use this for initialization
	void Start () 
	{
		// Only an Idle enemy patrols; the zero-delay Invoke puts off the first pick until after
		// Start returns.
		if(enemyCurrentState==currentState.Idle)
		{
			Invoke("SelectFirstDest" , 0);
			m_navMeshAgent.speed=walkSpeed;
			m_navMeshAgent.stoppingDistance=stoppingDistance;
		}
	}

	float loopTime;
	RaycastHit hit1;
	RaycastHit hit2;
	RaycastHit hit3;
	/// <summary>
	/// Each side flag is true when its 2-unit ray hits nothing, meaning there is room to strafe
	/// that way.
	/// </summary>
	bool isRightSide1;
	bool isRightSide2;
	bool isRightSide3;
	bool isLeftSide1;
	bool isLeftSide2;
	bool isLeftSide3;
	// Update is called once per frame
	void Update () 
	{
		if(isAlive)
		{
			if(enemyCurrentState==currentState.Idle)
			{
				if(currentDestination!=null)
				{
					float distance=Vector3.Distance(transform.position,currentDestination.position );
					// Arrival also needs the flag, so nothing is redone while the enemy waits at a
					// point; at exactly stoppingDistance neither branch runs.
					if(distance < stoppingDistance && getInDestSelection)
					{
						getInDestSelection=false;
						// Waits a random time between the least and most delays, 1 to 2 seconds by
						// default, before the next point is chosen.
						Invoke("SelectFirstDest" , Random.Range(patrolPointLeastDelay, patrolPointMostDelay));
						m_navMeshAgent.Stop(true);
						m_animationPlayer.soldierCurrentAnimationState=SoldierAnimation.soldierAnimation.Idle;
						m_animationPlayer.playAnimation();
					}
					else if(distance > stoppingDistance)
					{
						m_navMeshAgent.Resume();
						
						m_navMeshAgent.destination=currentDestination.position;
						m_animationPlayer.soldierCurrentAnimationState=SoldierAnimation.soldierAnimation.Walk;
						m_animationPlayer.playAnimation();
					}
				}
			}
			else if(enemyCurrentState==currentState.Chasing)
			{
				// currentDestination must already be set; onPlayerSeen assigns it.
				float distance=Vector3.Distance(transform.position,currentDestination.position);
				if(distance > attackDistance)
				{
					// While the mission is not Playing the agent stays stopped, but the
					// destination and the run animation are still refreshed.
					if(managerScript.CurrentMissionState == MissionManager.MissionState.Playing)
					{
						m_navMeshAgent.Resume();
					}
					
					else
					{
						m_navMeshAgent.Stop(true);
					}
					m_navMeshAgent.destination=currentDestination.position;
					m_animationPlayer.soldierCurrentAnimationState=SoldierAnimation.soldierAnimation.Run;
					m_animationPlayer.playAnimation();
				}
				else
				{
					
					m_navMeshAgent.Stop(true);
					enemyCurrentState=currentState.Attack;
				}
			}
			else if(enemyCurrentState==currentState.Attack)
			{

				float distance=Vector3.Distance(transform.position,currentDestination.position);
				if(distance< attackDistance+5)
				{
					transform.LookAt(attackLookAtTarget.position);
					if(enemyAttackType==attackType.ChasingAttack)
					{
						m_raycastObject1.GetComponent<LookAtObject>().enabled=true;
						// The ray length matches the attackDistance+5 band, so the player can be
						// seen anywhere the enemy stays in Attack.
						if(Physics.Raycast(m_raycastObject1.transform.position , m_raycastObject1.transform.forward , out hit1 , attackDistance+5))
						{
							
							if(hit1.collider.gameObject.tag=="Player")
							{
								
								isPlayerVisible1=true;
							}
							else
							{
								isPlayerVisible1=false;
								
							}
							
						}
						m_raycastObject2.GetComponent<LookAtObject>().enabled=true;
						if(Physics.Raycast(m_raycastObject2.transform.position , m_raycastObject2.transform.forward , out hit2 , attackDistance+5))
						{
							
							if(hit2.collider.gameObject.tag=="Player")
							{
								isPlayerVisible2=true;
							}
							else
							{
								isPlayerVisible2=false;
								
							}
							
						}
						// Both eye rays must end on the Player tag; one blocked ray counts as
						// hidden.
						if(isPlayerVisible1 && isPlayerVisible2)
						{
							isPlayerCompleteVisible=true;
							if(managerScript.CurrentMissionState == MissionManager.MissionState.Playing)
							{
								m_animationPlayer.soldierCurrentAnimationState=SoldierAnimation.soldierAnimation.Shoot;
								m_animationPlayer.playAnimation();
							}
							
							else
							{
								m_animationPlayer.soldierCurrentAnimationState=SoldierAnimation.soldierAnimation.Aim;
								m_animationPlayer.playAnimation();
							}
						}
						else
						{
							isPlayerCompleteVisible=false;
							// On losing sight the enemy enters UnHiding at most once per 5
							// seconds; while waitForTime is set it stays in Attack with its last
							// animation.
							if(!waitForTime)
							{
								waitForTime=true;
								Invoke("waitReseter" ,5);
								enemyCurrentState = currentState.UnHiding;
								print ("player not visible");
								m_animationPlayer.soldierCurrentAnimationState=SoldierAnimation.soldierAnimation.Aim;
								m_animationPlayer.playAnimation();
							}
						}
					}
					else if(enemyAttackType==attackType.DistantAttack)
					{
						m_raycastObjectCentre.GetComponent<LookAtObject>().enabled=true;
						// Distant attackers use one centre ray up to raycastDistance and never
						// leave Attack for UnHiding; any miss just keeps them aiming.
						if(Physics.Raycast(m_raycastObjectCentre.transform.position , m_raycastObjectCentre.transform.forward , out hit3 ,  raycastDistance))
						{
							
							if(hit3.collider.gameObject.tag=="Player")
							{
								isPlayerCompleteVisible=true;
								if(managerScript.CurrentMissionState == MissionManager.MissionState.Playing)
								{
									m_animationPlayer.soldierCurrentAnimationState=SoldierAnimation.soldierAnimation.Shoot;
									m_animationPlayer.playAnimation();
								}
								
								else
								{
									m_animationPlayer.soldierCurrentAnimationState=SoldierAnimation.soldierAnimation.Aim;
									m_animationPlayer.playAnimation();
								}
							}
							else
							{
								isPlayerCompleteVisible=false;
								m_animationPlayer.soldierCurrentAnimationState=SoldierAnimation.soldierAnimation.Aim;
								m_animationPlayer.playAnimation();
								
								
							}
						}
						else
						{
							isPlayerCompleteVisible=false;
							m_animationPlayer.soldierCurrentAnimationState=SoldierAnimation.soldierAnimation.Aim;
							m_animationPlayer.playAnimation();
							
						}
						
					}
				}
				else
				{
					m_navMeshAgent.Resume();
					enemyCurrentState=currentState.Chasing;
				}
			}
			else if(enemyCurrentState==currentState.UnHiding)
			{
				if(Time.time > loopTime)
				{
					loopTime = Time.time + 5;
				}
				//raycasting on left and right;

				# region UnCheckedLogic
				RaycastHit hit4;
				// sideRaycastObjects needs at least six entries: indexes 0 to 2 probe the right
				// side and 3 to 5 the left.
				if(Physics.Raycast(sideRaycastObjects[0].transform.position , sideRaycastObjects[0].transform.forward , out hit4 , 2))
				{
					isRightSide1=false;
				}
				else
				{
					isRightSide1=true;
				}
				RaycastHit hit5;
				if(Physics.Raycast(sideRaycastObjects[1].transform.position , sideRaycastObjects[1].transform.forward , out hit5 , 2))
				{
					isRightSide2=false;
				}
				else
				{
					isRightSide2=true;
				}
				RaycastHit hit6;
				if(Physics.Raycast(sideRaycastObjects[2].transform.position , sideRaycastObjects[2].transform.forward , out hit6 , 2))
				{
					isRightSide3=false;
				}
				else
				{
					isRightSide3=true;
				}
				Debug.DrawRay(sideRaycastObjects[3].transform.position , sideRaycastObjects[3].transform.forward*2 , Color.green);
				RaycastHit hit7;
				if(Physics.Raycast(sideRaycastObjects[3].transform.position , sideRaycastObjects[3].transform.forward , out hit7 , 2))
				{
					isLeftSide1=false;
				}
				else
				{
					isLeftSide1=true;
				}
				
				RaycastHit hit8;
				if(Physics.Raycast(sideRaycastObjects[4].transform.position , sideRaycastObjects[4].transform.forward , out hit8 , 2))
				{
					isLeftSide2=false;
				}
				else
				{
					isLeftSide2=true;
				}
				
				RaycastHit hit9;
				if(Physics.Raycast(sideRaycastObjects[5].transform.position , sideRaycastObjects[5].transform.forward , out hit9 , 2))
				{
					isLeftSide3=false;
				}
				else
				{
					isLeftSide3=true;
				}
				# endregion

				
				// The integer Random.Range excludes its upper bound, so this yields 1 or 2. Case 1
				// tries right first and case 2 tries left first; if neither side has all three
				// rays clear, the enemy does not move.
				switch(Random.Range(1,3))
				{
					
				case 1:
					if(isRightSide1 && isRightSide2 && isRightSide3 )
					{
						m_sideMoverScript.moveRight();
						
					}
					else if (isLeftSide1 && isLeftSide2 && isLeftSide3)
					{
						m_sideMoverScript.moveLeft();
					}
					
					else
					{
					}
					break;
					
				case 2:
					if(isLeftSide1 && isLeftSide2 && isLeftSide3)
					{
						m_sideMoverScript.moveLeft();
					}
					else if (isRightSide1 && isRightSide2 && isRightSide3 )
					{
						m_sideMoverScript.moveRight();
						
					}
					
					else
					{
					}
					break;
					
				}

				float distance=Vector3.Distance(transform.position,FPS_Player.transform.position);
				if(distance > attackDistance)
				{
					m_navMeshAgent.Resume();
					enemyCurrentState=currentState.Chasing;
				}
				// These two lines run whatever the distance, so UnHiding lasts a single frame: one
				// probe, at most one strafe, then Chasing.
				m_navMeshAgent.Resume();
				enemyCurrentState=currentState.Chasing;
			}
		}

	}

	void SelectFirstDest()
	{
		// A pick that arrives after the state has left Idle does nothing.
		if(enemyCurrentState==currentState.Idle)
		{
			currentDestination=AllDestinations[Random.Range(0,AllDestinations.Length)];
			getInDestSelection=true;
		}
	}

	/// <summary>
	/// Switches to chase mode; CancelInvoke drops any pending patrol pick and wait reset, so the
	/// wait is cleared here too.
	/// </summary>
	public void onPlayerSeen()
	{
		print ("Chase!");
		CancelInvoke();
		waitForTime=false;
		enemyCurrentState=currentState.Chasing;
		if(enemyAttackType==attackType.ChasingAttack)
		{
			// The target is set at once, so the Chasing branch never reads an unset or stale
			// destination.
			destinationReseter();
			
		}
		else if(enemyAttackType==attackType.DistantAttack)
		{
			// Distant attackers run to the first patrol point and attack from there instead of
			// following the player.
			currentDestination=AllDestinations[0];
		}
		m_navMeshAgent.Stop(true);
		// The run speed replaces the walkSpeed set in Start for the rest of the enemy's life.
		m_navMeshAgent.speed=this.runSpeed;
		m_navMeshAgent.Resume();

     }

	void helperObjectSelector()
	{

	}
	void destinationReseter()
	{
		currentDestination= FPS_Player.transform;
	}

	void waitReseter()
	{
	   waitForTime=false;
	}

	public void onHit()
	{
		if(isAlive)
		{
			print ("Death!");
			// The death sound plays only when the GameSound preference is 1; a missing key reads
			// as 0, so sound is off by default.
			if(PlayerPrefs.GetInt("GameSound", 0) == 1)
			{
				gameObject.GetComponent<AudioSource>().PlayOneShot(deathSoundClips[0] , 0.5f);
			}
			// Drops any pending patrol pick or wait reset so that nothing runs on the dead enemy.
			CancelInvoke();

			m_navMeshAgent.Stop();
			// Disabling the agent and the side mover keeps the body from moving while the Die
			// animation plays.
			m_navMeshAgent.enabled=false;
			m_sideMoverScript.enabled=false;
			m_animationPlayer.soldierCurrentAnimationState=SoldierAnimation.soldierAnimation.Die;
			m_animationPlayer.playAnimation();
			// Clearing isAlive makes later hits and head shots do nothing, so MissionManager hears
			// of each death only once.
			isAlive=false;
			if(dropWeapon)
			{
				M4GunRef.GetComponent<WeaponDrop>().dropGun();
			}
			if(destroyOnDeath)
			{
				Destroy(this.gameObject , destroyTime);
			}
			managerScript.onEnemyDeath();
		}
	}

	public void onHeadShot()
	{
		// A head shot only shows the text; the kill itself comes from onHit.
		if(isAlive)
		{
			print ("HEAD SHOT!");
			myHeadTextScript.showText();

		}
	}
}
