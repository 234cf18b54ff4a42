/*
 * Shared base for enemies. Subclasses call Start, set Health, Damage and Speed, and move from
 * FixedUpdate through ChasePlayer or FlyToPlayer. Update swaps a dead enemy for a fruit pickup.
 * Chasing, jumping and damage are each gated by a flag that a coroutine resets after a fixed
 * delay. Damage goes straight into the static Player.hp.
 */
using System.Collections;
using UnityEngine;

public abstract class Enemy : MonoBehaviour {
	bool canJump = true, startChasing = false, exitCombat = false, canDamage = true;
	[SerializeField]private GameObject fruitCollectable;
	private GameObject player;
	private Rigidbody2D rb;

	public int Health { get; set; }
	public int Damage { get; set; }
	public float Speed { get; set; }

	public void Start() {
		player = GameObject.FindGameObjectWithTag("Player");
		rb = GetComponent<Rigidbody2D>();
	}
	public abstract void FixedUpdate();
	protected void Update() {
		if(Health <= 0) {
			Instantiate(fruitCollectable, transform.position, Quaternion.identity);
			Destroy(this.gameObject);
		}
	}
	protected void ChasePlayer() {
		Vector3 direction = player.transform.position - transform.position;
		float distanceFromPlayer = Vector3.Distance(transform.position, player.transform.position);
		// The step that starts a chase does not move the enemy. Later steps move by the raw x
		// offset times Speed, so the enemy slows as it closes in: offset 4, Speed 1 and
		// fixedDeltaTime 0.02 give 0.08 units.
		if(distanceFromPlayer < 10 && startChasing == false) {
			startChasing = true;
		}
		else if(startChasing == true) {
			this.transform.position += new Vector3(direction.x, 0, 0) * Speed * Time.fixedDeltaTime;
		}
		// Beyond 3 units, a 3-second timer ends the chase. It restarts only when the player comes
		// back within range.
		if(distanceFromPlayer > 3 && startChasing == true && exitCombat == false) {
			exitCombat = true;
			StartCoroutine(ExitCombatCD());
		}
	}
	protected void FlyToPlayer() {
		Vector3 direction = player.transform.position - transform.position;
		float distanceFromPlayer = Vector3.Distance(transform.position, player.transform.position);
		if(distanceFromPlayer < 15 && startChasing == false) {
			startChasing = true;
		}
		else if(startChasing == true) {
			
			// Uses the full offset vector, so flying enemies close in vertically too.
			this.transform.position += direction * Speed * Time.fixedDeltaTime;
		}
		if(distanceFromPlayer > 3 && startChasing == true && exitCombat == false) {
			exitCombat = true;
			StartCoroutine(ExitCombatCD());
		}
	}
	protected void Jump() {
		if(canJump) {
			canJump = false;
			StartCoroutine(JumpCD());
			rb.AddForce(new Vector2(0f, 2000f));
		}
	}
	IEnumerator JumpCD() {
		yield return new WaitForSeconds(4f);
		canJump = true;
	}
	IEnumerator ExitCombatCD() {
        yield return new WaitForSeconds(3f);
        startChasing = false;
		exitCombat = false;
    }

	private void OnTriggerStay2D(Collider2D collision) {
		if(collision.transform.tag == "Player") {
			// While the player stays inside, a hit lands 2 seconds after contact and then every 2
			// seconds. Leaving does not cancel a pending hit.
			if(canDamage) {
				canDamage = false;
				StartCoroutine(DecreasePlayerHP());
			}
		}
	}
	IEnumerator DecreasePlayerHP() {
		yield return new WaitForSeconds(2f);
		Debug.Log(Player.hp + " - " + Damage);
		Player.hp = Player.hp - Damage;
		canDamage = true;
	}
}
