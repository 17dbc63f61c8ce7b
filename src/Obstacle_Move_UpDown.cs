/*
 * Moves local y between minPosition and maxPosition by speed per physics step; the direction flips
 * only after a step crosses a bound, so it overshoots by less than one step.
 */
using UnityEngine;

public class Obstacle_Move_UpDown : MonoBehaviour
{
    public float maxPosition;
    public float minPosition;
    public float speed;
    public bool isGoingUp;
  

    void FixedUpdate()
    {
        if (isGoingUp)
        {
            transform.localPosition += new Vector3(0, speed, 0);
        }
        else
        {
            transform.localPosition += new Vector3(0, -speed, 0);
        }

        if (transform.localPosition.y > maxPosition)
        {
            isGoingUp = false;
        }
        if (transform.localPosition.y < minPosition)
        {
            isGoingUp = true;
        }
    }
}
