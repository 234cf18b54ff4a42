/*
 * Destroys any fruit-tagged object that enters this trigger and spawns the splash effect prefab
 * where that object was.
 */
using UnityEngine;

public class Blender : MonoBehaviour {
	[SerializeField]private GameObject splathEffect;
	private void OnTriggerEnter2D(Collider2D collision) {
		if(collision.transform.tag == "fruit") {
			Instantiate(splathEffect, collision.transform.position, Quaternion.identity);
			Destroy(collision.gameObject);
		}
	}
}
