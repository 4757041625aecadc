using UnityEngine;

/// <summary>
/// The gun in an enemy's hand. dropGun lets it go: it leaves the hand and lies on the ground (y 0).
/// </summary>
public class WeaponDrop : MonoBehaviour 
{
	public void dropGun()
	{
		transform.parent=null;
		Vector3 pos=transform.position;
		pos.y=0;
		transform.position=pos;
	}
}
