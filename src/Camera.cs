/*
 * In LateUpdate the camera eases toward the player's x, clamped to -0.51 to 18.36, and keeps y at
 * 0 and z at -10.
 */
using UnityEngine;

public class Camera : MonoBehaviour
{
    [SerializeField]private Transform player;
    private float smoothValue = 0.85f;
    private void LateUpdate()
    {
        transform.position = Vector3.Lerp(transform.position, new Vector3(Mathf.Clamp(player.position.x, -.51f, 18.36f), 0f, -10f), smoothValue * Time.deltaTime);
    }
}
