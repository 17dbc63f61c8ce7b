/*
 * Object pool that builds howManyObject inactive copies up front, then launches one every
 * spawnRate seconds and reuses them in round-robin order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Obstacle_Spawner : MonoBehaviour
{
    public GameObject objectToSpawn;
    public Vector3 forceToAdd;
    public float spawnRate = 1f;
    public Queue<GameObject> spawnedObjects = new Queue<GameObject>();
    public float howManyObject = 10;
    // Start is called before the first frame update
    void Start()
    {
        // howManyObject is a float: 10 builds ten copies, and 2.5 would build three, because i <
        // 2.5 holds for 0, 1 and 2.
        for (int i = 0; i < howManyObject; i++)
        {
            GameObject o = Instantiate(objectToSpawn, this.transform.position, Quaternion.identity, this.transform);
            o.SetActive(false);
            spawnedObjects.Enqueue(o);
        }
        SpawnObject();

    }

    public void SpawnObject(){
        // Dequeue followed by Enqueue rotates the pool, so the oldest copy is reset and relaunched
        // whatever its state; an empty pool makes Dequeue throw.
        GameObject o = spawnedObjects.Dequeue();
        o.SetActive(true);
        o.transform.localPosition = Vector3.zero;
        o.GetComponent<Rigidbody>().velocity = Vector3.zero;
        o.GetComponent<Rigidbody>().angularVelocity= Vector3.zero;
        o.transform.rotation = Quaternion.Euler(0,0,0);
        // VelocityChange applies forceToAdd as a velocity change that ignores mass.
        o.GetComponent<Rigidbody>().AddForce(forceToAdd,ForceMode.VelocityChange);
        spawnedObjects.Enqueue(o);
        // Schedules itself again, which keeps the launch loop running without Update.
        Invoke("SpawnObject", spawnRate);
    }

}
