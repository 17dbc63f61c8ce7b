/*
 * Rotates by whereToRotate degrees on every physics step.
 */
using UnityEngine;

public class Obstacle_Rotate : MonoBehaviour
{
    public Vector3 whereToRotate;

    void FixedUpdate()
    {
        transform.Rotate(whereToRotate);
    }
}
