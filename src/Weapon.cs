/*
 * Holds the object that PickUpWeapons toggles by player distance.
 */
using UnityEngine;

public class Weapon : MonoBehaviour {

	public GameObject weapon;

}
