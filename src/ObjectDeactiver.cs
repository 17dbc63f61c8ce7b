using UnityEngine;

public class ObjectDeactiver : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Hides this object one second after it first starts.
        Invoke("SetThisDeactive", 1);
    }

    public void SetThisDeactive() {
        this.gameObject.SetActive(false);
    }
}
