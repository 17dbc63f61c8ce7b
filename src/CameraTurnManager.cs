/*
 * Holds trigger data; PlayerMove passes whereToGo to the camera's SetCameraRotation.
 */
using UnityEngine;

public class CameraTurnManager : MonoBehaviour
{
    public int whereToGo;
    public bool isRotateDone;
}
