/*
 * Moves an object back and forth along local x between two bounds on each physics step, starting
 * after an Invoke delay. A pusher-tagged trigger stops the motion and makes the body
 * non-kinematic.
 */
using UnityEngine;

public class Obstacle_Move_RightLeft : MonoBehaviour
{
    public float maxPosition;
    public float minPosition;
    public float speed;
    public bool isGoingRight;
    bool canMove;
    float ofset;
    public Rigidbody rb;
    // Start is called before the first frame update
    void Start()
    {
        // ofset is private and is not assigned here, so it keeps its default of 0 and the delay is
        // zero seconds.
        Invoke("BoxCanMove", ofset);
        rb = GetComponent<Rigidbody>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("pusher"))
        {
            canMove = false;
            rb.isKinematic = false;
        }
    }

    void FixedUpdate()
    {
        if (canMove)
        {
            Move();
        }
        
    }

    public void BoxCanMove() {
        canMove = true;
    }

    public void Move() {
        if (isGoingRight)
        {
            transform.localPosition += new Vector3(speed ,0,0);
        }
        else{
            transform.localPosition += new Vector3(-speed, 0, 0);
        }

        // The bounds are checked after the step, so the object can pass a bound by up to one speed
        // step before it turns.
        if (transform.localPosition.x > maxPosition) {
            isGoingRight = false;
        }
        if (transform.localPosition.x < minPosition)
        {
            isGoingRight = true;
        }
    }
}
