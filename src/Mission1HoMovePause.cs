using UnityEngine;

/// <summary>
/// Pauses and resumes the player's and the helicopter's HOTween path movement together.
/// </summary>
public class Mission1HoMovePause : MonoBehaviour
{
	public hoMove playerHoMoveScript;
	public hoMove heliHoMoveScript;
	// Use this for initialization
	void Start () 
	{
	
	}

	// Update is called once per frame
	void Update () 
	{
	}

	void OnEnable () 
	{
	}
	public void disable_hoMove()
	{
		playerHoMoveScript.Pause ();
		heliHoMoveScript.Pause ();
			
	}

	public void enable_hoMove()
	{
		// Resuming through Invoke with delay 0 runs it later through the Invoke scheduler rather
		// than inside this call.
		Invoke ("enableMove", 0f);

    }

	void enableMove()
	{
		playerHoMoveScript.Resume ();
		heliHoMoveScript.Resume ();
	}
}
