using UnityEngine;

public class Obstacle_Sinus : MonoBehaviour
{
    public GameObject objectToSpawn;
    // Start is called before the first frame update
    void Start()
    {
        // Spawns a 10 by 30 grid of 300 copies at world x 0-9, y 5, z 0-29.
        for (int i = 0; i < 10; i++) {
            for (int j = 0; j < 30; j++) {
                Instantiate(objectToSpawn, new Vector3(i, 5, j),Quaternion.identity, transform);
            }
           
        }
    }
}
