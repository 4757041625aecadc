/*
 * Flag set of movement axes; Both combines Horizontal and Vertical into 3.
 */
namespace CnControls
{
	[System.Flags]
	public enum ControlMovementDirection
	{
		Horizontal = 1<<0,
		Vertical = 1<<1,
		Both = Horizontal | Vertical
	}
}
