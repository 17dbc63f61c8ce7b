/*
 * Turn-point data read by PlayerMove: whereToMove picks the new heading, and Start works out which
 * axis wherePlayerFixed pins.
 */
using UnityEngine;

public class PlayerDestinationManager : MonoBehaviour
{


    [HideInInspector]
    public bool isPlayerFixedInX;
    [Tooltip("On X or Z based on next position")]
    public float wherePlayerFixed;
    public bool isDestinationSet;
    [Header("0:forward ,1: right, 2:left 3:backwards")]
    public int whereToMove;

    // Start is called before the first frame update
    void Start()
    {
        // Forward and backward (0 and 3) run along z, so x is pinned; sideways turns pin z.
        if (whereToMove == 0 || whereToMove == 3)
        {
            isPlayerFixedInX = true;
        }
        else
        {
            isPlayerFixedInX = false;
        }
    }

}
