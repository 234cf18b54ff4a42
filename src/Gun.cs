/*
 * Fires bullets from the barrel while Space is held. Each shot spends one serum, and shots are at
 * least 0.3 seconds apart.
 */
using System.Collections;
using UnityEngine;

public class Gun : MonoBehaviour {
	public int maxSerum = 10;
	[SerializeField] private Transform barrel;
	[SerializeField] private GameObject bullet;
	public Player player;
	public int serum;
	bool canShoot = true;

    void Start()
    {
        serum = maxSerum;
    }
    void Update() {
		
		if (Input.GetKey(KeyCode.Space) && canShoot == true && serum > 0)
        {
			canShoot = false;
			serum--;
			StartCoroutine(CDNextShot());
			Instantiate(bullet, barrel.position, barrel.rotation);
			

        }
		else if(Input.GetKey(KeyCode.Space) && serum <= 0)
        {
			// Once serum is empty, holding Space asks the player to dash, which refills serum only
			// if a direction is held.
			player.Dash();
        }
	}

	IEnumerator CDNextShot() {
		yield return new WaitForSeconds(0.3f);
		canShoot = true;
	}
}
