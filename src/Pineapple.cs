/*
 * Ground enemy with 3 health, speed 0.25 and 2 damage that chases horizontally.
 */
using UnityEngine;

public class Pineapple : Enemy
{
	private void Start()
	{
		base.Start();
		Health = 3;
		Speed = 0.25f;
		Damage = 2;
	}
	public override void FixedUpdate()
	{
		ChasePlayer();
	}
}
