/*
 * Circles the platform with radius 2 around (8.84, -0.65), completing one loop every π ≈ 3.14
 * seconds.
 */
using UnityEngine;

public class MovingPlatform : MonoBehaviour
{
    float speed = 2f;
    int amplitude = 2;
    // Update is called once per frame
    void Update()
    {
        float x = Mathf.Cos(Time.time * speed) * amplitude;
        float y = Mathf.Sin(Time.time * speed) * amplitude;

        transform.position = new Vector3(8.84f - x, -0.65f - y, transform.position.z);
    }
}
