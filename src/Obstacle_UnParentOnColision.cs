using UnityEngine;

public class Obstacle_UnParentOnColision : MonoBehaviour
{

    public Transform staticParent;
    // Start is called before the first frame update
    void Start()
    {
        staticParent = GameObject.FindGameObjectWithTag("staticParent").transform;
    }

    /// <summary>
    /// Any trigger entry moves it under the staticParent-tagged object, out of the moving
    /// hierarchy.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        gameObject.transform.SetParent(staticParent);
    }
}
