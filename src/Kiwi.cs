/*
 * Ground enemy with 3 health, speed 1 and 2 damage that chases horizontally.
 */
using UnityEngine;

public class Kiwi : Enemy {
	private void Start()
	{
		base.Start();
		Health = 3;
		Speed = 1;
		Damage = 2;
	}
	public override void FixedUpdate() {
		ChasePlayer();
	}
}
