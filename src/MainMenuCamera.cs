/*
 * Each frame, eases the camera toward a point that lies distance units back along its own forward
 * from pos and half a unit lower.
 */
using UnityEngine;

public class MainMenuCamera : MonoBehaviour
{
    public Transform pos;
    Vector3 dir;
    public float distance;

    void LateUpdate()
    {
        dir = transform.forward;

        Vector3 move = pos.position - dir * distance - Vector3.up / 2;

        transform.position = Vector3.Lerp(transform.position, move, Time.deltaTime * 20);

    }
}
