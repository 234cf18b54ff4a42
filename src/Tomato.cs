/*
 * Ground enemy with 10 health, speed 0.7 and 3 damage that chases horizontally.
 */
using UnityEngine;

public class Tomato : Enemy
{
	private void Start()
	{
		base.Start();
		Health = 10;
		Speed = 0.7f;
		Damage = 3;
	}
	public override void FixedUpdate()
	{
		ChasePlayer();
	}
}
