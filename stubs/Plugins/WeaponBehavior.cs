// Stand-in for the first-person controller asset's weapon script (WeaponBehavior): its ammunition counts.
using UnityEngine;

public class WeaponBehavior : MonoBehaviour
{
	public int bulletsLeft;
	public int ammo;
}
