/*
 * On the first player contact, the fruit turns on gravity and jumps to dropPos. alreadyHit blocks
 * any repeat.
 */
using UnityEngine;

public class Fruits : MonoBehaviour
{
    [SerializeField]private Vector3 dropPos;
    bool alreadyHit = false;
    [SerializeField]private Rigidbody2D rb;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "Player" && !alreadyHit)
        {
            alreadyHit = true;
            rb.gravityScale = 1;
            transform.position = dropPos;
        }
    }
}
