/*
 * When this object touches anything not tagged gold, it is moved under the transform tagged
 * staticParent and stops following its old parent.
 */
using UnityEngine;

public class Gold_Unparent : MonoBehaviour
{
    Transform staticParent;

    // Start is called before the first frame update
    void Start()
    {
        staticParent = GameObject.FindGameObjectWithTag("staticParent").transform;
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.tag != "gold")
        {
            this.gameObject.transform.SetParent(staticParent);
        }
    }
}
