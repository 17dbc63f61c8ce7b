using UnityEngine;

public class Obstacle_HalfDynamic : MonoBehaviour
{
    public Rigidbody rb;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    /// <summary>
    /// Any trigger contact, not just the pusher, hands this body to physics.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        rb.isKinematic = false;
    }
}
