/*
 * Moves and spins a visual wheel to follow its WheelCollider every frame, and spawns SlipPrefab
 * under strong sideways slip. When acoplado is set and the hitch reports enganchado, the spin
 * follows the FrontLeft collider and the joint's z motion is locked. Otherwise the wheel follows
 * its own collider and its brake is applied.
 */
using UnityEngine;
using System;

[Serializable]
public class WheelAlignment : MonoBehaviour {

	public ConfigurableJoint cfgJoint;
	public bool acoplado;
	public EngancheCamion engancheAcoplado;

	public WheelCollider CorrespondingCollider;
	public WheelCollider CorrespondingColliderRotation;
	public GameObject SlipPrefab;

	public float RotationValue=0;

	 void Start () {
		
		//Si no es el acoplado, se ubica en la WheelCollider respectiva
		if(!acoplado)
				CorrespondingColliderRotation = CorrespondingCollider;
		//Al Objeto vacio del motor
		engancheAcoplado = GameObject.Find("Truck/EngancheCamion").GetComponent("EngancheCamion") as EngancheCamion;
		CorrespondingColliderRotation = GameObject.Find("Truck/WheelColliders/FrontLeft").GetComponent("WheelCollider") as WheelCollider;
	}
	
	 void Update () {
		
		RaycastHit wheelHit = new RaycastHit();
		Vector3 wheelPos = CorrespondingCollider.transform.TransformPoint(CorrespondingCollider.center);
		
		// The ray reaches suspension travel plus radius, so a hit means the wheel touches ground;
		// the mesh then sits one radius above it.
		if(Physics.Raycast(wheelPos, -CorrespondingCollider.transform.up, out wheelHit, CorrespondingCollider.suspensionDistance + CorrespondingCollider.radius)) {
			
			transform.position = wheelHit.point + CorrespondingCollider.transform.up * CorrespondingCollider.radius;
		} else {
			
			transform.position = wheelPos - CorrespondingCollider.transform.up * CorrespondingCollider.suspensionDistance;
		}
		transform.rotation = CorrespondingCollider.transform.rotation * Quaternion.Euler(RotationValue, CorrespondingCollider.steerAngle, 0);
		
		if(cfgJoint)
			if(acoplado && engancheAcoplado.enganchado){

				// Roll advances by rpm × 4 × deltaTime degrees; for example, 60 rpm over 0.02 s
				// adds 4.8.
				RotationValue += CorrespondingColliderRotation.rpm * 4 * Time.deltaTime;
				cfgJoint.zMotion = ConfigurableJointMotion.Locked;
			}
			else{

				RotationValue += CorrespondingCollider.rpm * 4 * Time.deltaTime;
				cfgJoint.zMotion = ConfigurableJointMotion.Free;
				CorrespondingCollider.brakeTorque = 1000;
			}
		else
			RotationValue += CorrespondingCollider.rpm * 4 * Time.deltaTime;
		
		WheelHit wheelGroundHit = new WheelHit();
		CorrespondingCollider.GetGroundHit(out wheelGroundHit);

		// Slip beyond 1.5 in either direction spawns one prefab for every frame it lasts.
		if(Mathf.Abs(wheelGroundHit.sidewaysSlip) > 1.5f && SlipPrefab != null) {

				Instantiate(SlipPrefab, wheelGroundHit.point, Quaternion.identity);
	
		}
		
		
	}

}
