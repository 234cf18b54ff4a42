/*
 * Slow ground enemy with 10 health, speed 0.15 and 3 damage that chases horizontally.
 */
using UnityEngine;

public class Orange : Enemy
{
	private void Start()
	{
		base.Start();
		Health = 10;
		Speed = 0.15f;
		Damage = 3;
	}
	public override void FixedUpdate()
	{
		ChasePlayer();
	}
}
