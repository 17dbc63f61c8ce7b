/*
 * Spins by turnSpeed degrees on every physics step, around local axes.
 */
using UnityEngine;

public class TornadoRotate : MonoBehaviour
{
    public Vector3 turnSpeed;

    private void FixedUpdate()
    {
        transform.Rotate(turnSpeed);
    }

}
