/*
 * Moves the bullet along its local right axis every frame. When it touches an Enemy-tagged
 * collider, it removes one point of that enemy's health and destroys itself.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    float speed = 10f;
    void Update()
    {
        transform.position += transform.right * speed * Time.deltaTime;
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Enemy")
        {
            collision.gameObject.GetComponent<Enemy>().Health--;

            Destroy(this.gameObject);
        }
    }
}
