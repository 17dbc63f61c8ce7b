/*
 * Holds a reference to another GameObject for other components to read.
 */
using UnityEngine;

public class NextObject : MonoBehaviour
{
    public GameObject nextObject;
    
}
