using UnityEngine;

public class Obstacle_DynamicByRange : MonoBehaviour
{
    public Rigidbody rb;
    public bool isThisObjectActivated;
    public float activeRange;
    public GameObject player;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        // rb is not fetched here, so it must be assigned in the Inspector.
        rb.isKinematic = true;
    }

    // Update is called once per frame
    void Update()
    {
        // Only the z gap ahead of the player is compared. Once it is under activeRange, the body
        // becomes dynamic for good.
        if (isThisObjectActivated == false && transform.position.z - player.transform.position.z < activeRange) {
            isThisObjectActivated = true;
            rb.isKinematic = false;
            }
        }
    }
