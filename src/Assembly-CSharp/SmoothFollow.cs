/*
 * Follows the TargetCamera transform from behind and above in LateUpdate. The camera eases toward
 * the target's yaw and a height offset, while x and z are placed directly from them.
 */
using UnityEngine;

[System.Serializable]
[AddComponentMenu("Camera-Control/Smooth Follow")]
public class SmoothFollow : MonoBehaviour {
    
    public Transform target;
    public float distance = 10.0f;
    public float height = 5.0f;
    public float heightDamping = 2.0f;
    public float rotationDamping = 3.0f;
    
    public bool closeCamera;
    
    public void Start () {
        closeCamera = true;
        
        target = GameObject.Find("TargetCamera").GetComponent("Transform") as Transform;
        
        height = 7;
    }
    
    public void LateUpdate () {
        if(!target) return;
        
        // distance is reset to 6 each frame before use, so once the game ends the easing at the
        // end of the frame never takes hold.
        if(LevelManager.gameEnded){
            distance = 6;
            height = 6;
        }
        
        
        float wantedRotationAngle = target.eulerAngles.y;
        float wantedHeight = target.position.y + height;
        
        float currentRotationAngle = transform.eulerAngles.y;
        float currentHeight = transform.position.y;
        
        // Damping times deltaTime is the share of the remaining gap closed per frame:
        // rotationDamping 3 at 60 fps closes 5%.
        currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
        
        currentHeight = Mathf.Lerp(currentHeight,wantedHeight,heightDamping * Time.deltaTime);

        Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);

        transform.position = target.position;
        transform.position -= currentRotation * Vector3.forward * distance;
        
        transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);
        transform.LookAt (target);
        
        // Distance eases toward 13 or 15 depending on closeCamera, and the new value applies from
        // the next frame.
        if(closeCamera)
            distance = Mathf.Lerp(distance,13,5*Time.deltaTime);
        else
            distance = Mathf.Lerp(distance,15,5*Time.deltaTime);    
     
    }
}
