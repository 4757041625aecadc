// Stand-in for the first-person controller asset's player script (FPSPlayer): only its health.
using UnityEngine;

public class FPSPlayer : MonoBehaviour
{
	public float hitPoints = 100.0f;
	public float maximumHitPoints = 100.0f;

	// Lowers the hit points by damage, never below 0. attacker and isMelee are not used here.
	public void ApplyDamage(float damage, Transform attacker, bool isMelee)
	{
		hitPoints -= damage;
		if (hitPoints < 0.0f)
		{
			hitPoints = 0.0f;
		}
	}
}
