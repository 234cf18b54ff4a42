using UnityEngine;

/// <summary>
/// Flying enemy with 2 health, speed 1 and 1 damage that moves straight toward the player.
/// </summary>
public class Rqpa : Enemy {
	private void Start()
	{
		base.Start();
		Health = 2;
		Speed = 1f;
		Damage = 1;
	}
	public override void FixedUpdate() {
		FlyToPlayer();
	}
}
