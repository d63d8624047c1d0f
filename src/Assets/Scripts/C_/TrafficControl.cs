/*
 * Spawns a random car prefab at a random spawn point, first after 2 seconds and then every
 * timeRespawn seconds, and tells the car which axis its side rays use from the spawn point's name.
 */
using System;
using UnityEngine;

[Serializable]
public class TrafficControl : MonoBehaviour
{
  public virtual void Start()
  {
    this.InvokeRepeating("SpawnCar", 2, this.timeRespawn);
  }
  
  public int timeRespawn;

  public Transform[] sPoints;

  public GameObject[] cars;

  public virtual void SpawnCar()
  {
    Transform sp = this.sPoints[UnityEngine.Random.Range(0, this.sPoints.Length)];
    GameObject car = this.cars[UnityEngine.Random.Range(0, this.cars.Length)];
    GameObject clone = ((GameObject) Instantiate(car, sp.position, sp.rotation));
    // A spawn point with any other name sends nothing, leaving the car's plano unset.
    if(sp.name == "vertical")
    {
      clone.SendMessage("SetPlano", "vertical");
    }
    if(sp.name == "horizontal")
    {
      clone.SendMessage("SetPlano", "horizontal");
    }
  }
  
}
