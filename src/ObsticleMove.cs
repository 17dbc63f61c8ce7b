/*
 * While a pusher-tagged trigger overlaps, pushes the body away from the pusher found at Start with
 * an impulse of 20 on each physics step.
 */
using UnityEngine;

public class ObsticleMove : MonoBehaviour
{
    public Rigidbody rb;
    public GameObject pusher;
    public bool isInRange;
    public Vector3 forceToAdd;

    // Start is called before the first frame update
    void Start()
    {
        pusher = GameObject.FindGameObjectWithTag("pusher");
    }

    void FixedUpdate()
    {
        if (isInRange)
        {
            // The direction uses the first pusher found by tag, which need not be the collider
            // that entered; normalizing keeps the push at 20 at any distance.
            Vector3 direction = Vector3.Normalize(transform.position - pusher.transform.position);
            rb.AddForce(direction*20, ForceMode.Impulse);
        }

    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("pusher"))
        {
            isInRange = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("pusher"))
        {
            isInRange = false;
        }
    }

 


}
