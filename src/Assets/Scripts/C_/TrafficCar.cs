/*
 * Drives a traffic car straight along its local negative z axis at currentSpeed and spins its four
 * wheels to match. Each frame CheckTraffic casts up to three parallel 40-unit rays along the
 * driving direction, from the center and 4 units to each side on the axis set by SetPlano, and
 * uses the hits to brake, stop, ease back to initSpeed or remove the car near a scene border.
 * TrafficControl calls SetPlano through SendMessage right after creating the car.
 */
using System;
using UnityEngine;

[Serializable]
public class TrafficCar : MonoBehaviour
{
  public virtual void Start()
  {
    currentSpeed = initSpeed;
    live = true;
  }
  
  public Transform wheel_1;

  public Transform wheel_2;

  public Transform wheel_3;

  public Transform wheel_4;

  public int initSpeed;

  public float currentSpeed;

  public float smooth;

  public float velocity;

  public TrafficCar()
  {
    this.smooth = 0.01f;
  }

  /// <summary>
  /// Wheels turn 55 degrees per second per unit of speed, negative to match the reversed driving
  /// direction, so a stopped car's wheels stay still.
  /// </summary>
  public virtual void Update()
  {
    // rotate wheels
    this.wheel_1.Rotate(-55 * this.currentSpeed * Time.deltaTime, 0, 0);
    this.wheel_2.Rotate(-55 * this.currentSpeed * Time.deltaTime, 0, 0);
    this.wheel_3.Rotate(-55 * this.currentSpeed * Time.deltaTime, 0, 0);
    this.wheel_4.Rotate(-55 * this.currentSpeed * Time.deltaTime, 0, 0);
    // move forward
    this.transform.Translate(0, 0, -this.currentSpeed * Time.deltaTime);
    if(this.live)
    {
      this.CheckTraffic();
    }
  }
  
  string plano;

  bool live;

  public virtual void CheckTraffic()
  {
    Vector3 myRayDirection = this.transform.TransformDirection(Vector3.forward) * -1;
    Vector3 myRay = this.transform.localPosition;
    myRay.y = myRay.y + 1;
    RaycastHit myHit = new RaycastHit();
    // DEBUG
    Debug.DrawRay(myRay, myRayDirection * 40, Color.yellow);
    // raycast central
    if(Physics.Raycast(myRay, myRayDirection, out myHit, 40))
    {
      // Destroy takes effect at the end of the frame, so the checks below still run on this hit.
      if(myHit.transform.tag == "BordeEscenario" && !(myHit.distance >= 5))
      {
        Destroy(this.gameObject);
      }
      if((myHit.transform.tag == "Car" || myHit.transform.tag == "Player") || myHit.transform.tag == "Trailer")
      {
        // Within 20 units speed eases toward 0 and within 10 it drops to 0 at once: a vehicle hit
        // at 8 stops the car, one at 15 slows it, one at 30 leaves speed unchanged.
        if(!(myHit.distance >= 20))
        {
          this.currentSpeed = Mathf.SmoothDamp(this.currentSpeed, 0, ref this.velocity, this.smooth);
        }
        if(!(myHit.distance >= 10))
        {
          this.currentSpeed = 0;
        }
        // A vehicle ahead ends the check, so later rays cannot ease the car back up to speed in
        // the same frame.
        return;
      }
    }
    else
    {
      // A ray that hits nothing eases speed toward initSpeed through the shared velocity; with
      // smooth at 0.01 seconds most of the gap closes within a frame, and each clear ray repeats
      // the step.
      this.currentSpeed = Mathf.SmoothDamp(this.currentSpeed, this.initSpeed, ref this.velocity, this.smooth);
    }
    // mover a un lado para raycast
    if(plano == "horizontal")
    {
      // The first side ray is offset 4 units on x for horizontal or on z for vertical; with plano
      // unset all three rays start from the center.
      myRay.x = myRay.x + 4;
    }
    if(plano == "vertical")
    {
      myRay.z = myRay.z + 4;
    }
    // DEBUG
    Debug.DrawRay(myRay, myRayDirection * 40, Color.green);
    if(Physics.Raycast(myRay, myRayDirection, out myHit, 40))
    {
      if(myHit.transform.tag == "BordeEscenario" && !(myHit.distance >= 5))
      {
        Destroy(this.gameObject);
      }
      if((myHit.transform.tag == "Car" || myHit.transform.tag == "Player") || myHit.transform.tag == "Trailer")
      {
        if(!(myHit.distance >= 20))
        {
          this.currentSpeed = Mathf.SmoothDamp(this.currentSpeed, 0, ref this.velocity, this.smooth);
        }
        if(!(myHit.distance >= 10))
        {
          this.currentSpeed = 0;
        }
        return;
      }
    }
    else
    {
      this.currentSpeed = Mathf.SmoothDamp(this.currentSpeed, this.initSpeed, ref this.velocity, this.smooth);
    }
    // mover a otro lado para raycast
    if(plano == "horizontal")
    {
      // Moving back 8 from the +4 offset puts the third ray 4 units on the other side of center.
      myRay.x = myRay.x - 8;
    }
    if(plano == "vertical")
    {
      myRay.z = myRay.z - 8;
    }
    // DEBUG
    Debug.DrawRay(myRay, myRayDirection * 40, Color.red);
    if(Physics.Raycast(myRay, myRayDirection, out myHit, 40))
    {
      if(myHit.transform.tag == "BordeEscenario" && !(myHit.distance >= 5))
      {
        Destroy(this.gameObject);
      }
      if((myHit.transform.tag == "Car" || myHit.transform.tag == "Player") || myHit.transform.tag == "Trailer")
      {
        if(!(myHit.distance >= 20))
        {
          this.currentSpeed = Mathf.SmoothDamp(this.currentSpeed, 0, ref this.velocity, this.smooth);
        }
        if(!(myHit.distance >= 10))
        {
          this.currentSpeed = 0;
        }
        return;
      }
    }
    else
    {
      this.currentSpeed = Mathf.SmoothDamp(this.currentSpeed, this.initSpeed, ref this.velocity, this.smooth);
    }
  }

  public virtual void SetPlano(string tipo)
  {
    // Any value other than vertical or horizontal is ignored and leaves plano unchanged.
    if(tipo == "vertical")
    {
      plano = "vertical";
    }
    if(tipo == "horizontal")
    {
      plano = "horizontal";
    }
  }
  
}
