// Stand-in for the first-person controller asset's input script (InputControl): the controls' state.
using UnityEngine;

public class InputControl : MonoBehaviour
{
	public bool fire;
	public bool crouch;
	public bool jump;
	public float moveX;
	public float moveY;

	// Clears every control, as if no button or stick were held.
	public void resetAllControls()
	{
		fire = false;
		crouch = false;
		jump = false;
		moveX = 0.0f;
		moveY = 0.0f;
	}
}
