/*
 * Keeps the body kinematic until the player comes within activeHeight below it, then hands the
 * body to physics once.
 */
using UnityEngine;

public class Obstacle_ActiveByHeight : MonoBehaviour
{
    public GameObject player;
    public float activeHeight;
    public bool isActivated;
    public Rigidbody rb;
    private void Awake()
    {
        rb = GetComponent<Rigidbody>();
        player = GameObject.FindGameObjectWithTag("Player");
        rb.isKinematic = true;
    }
    // Update is called once per frame
    void Update()
    {
        // The difference is signed: an obstacle at y 10, a player at 4 and activeHeight 7 give 6 <
        // 7, so it drops.
        if (isActivated == false && transform.position.y-player.transform.position.y < activeHeight)
        {
            isActivated = true;
            rb.isKinematic = false;
        }
    }
}
