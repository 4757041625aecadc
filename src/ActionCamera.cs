/*
 * Plays a slow-motion action shot: on enable it detaches the camera from its parent, drops
 * Time.timeScale to 0.05 and ramps it back up, and OnDisable restores normal speed; input controls
 * are reset at each stage.
 */
using UnityEngine;

public class ActionCamera : MonoBehaviour
{
	public Animation m_AnimationComponent;
	public AnimationClip[] allAnimationClips;
	[Space(15)]
	public InputControl mInputControlScript;
	public bool canPlayAnimation=true;


	// Use this for initialization
	void Start () 
	{
		gameObject.GetComponent<SmoothFollowCS>().distance = 5;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void OnEnable()
	{
		mInputControlScript.resetAllControls ();
		transform.parent=null;
		Time.timeScale=0.05f;
		Invoke("step2",0.01f);

    }
	void step2()
	{
		mInputControlScript.resetAllControls();
		Invoke("setTimeScale1" , 0f);
	}
	void setTimeScale1()
	{
		if(Time.timeScale<0.9f)
		{
			Time.timeScale+=0.05f;
			// Adds 0.05 per step until the scale reaches about 0.9; Invoke waits in scaled time,
			// so the early steps last longest in real time.
			Invoke("setTimeScale1" , 0.05f);
		}
	}
	void OnDisable()
	{
		Time.timeScale=1;
		mInputControlScript.resetAllControls ();

    }

	void playRandomAnimation()
	{
		if(canPlayAnimation)
		{
			m_AnimationComponent.Play(allAnimationClips[Random.Range(0,allAnimationClips.Length)].name);
		}
	}
}
