/*
 * Drives a truck rigidbody from on-screen controls. The pedal scripts publish 0 or 1 each Update,
 * and FixedUpdate reads them. Each physics step it derives engine RPM, shifts gears, sets the
 * engine pitch, updates the stop lights and sets brake torque on the middle wheels. PalancaCambios
 * then sets their motor torque and the front wheels steer from the wheel GUI. Resting inside the
 * WinPoint trigger wins the level, and hitting any collider outside a name list ends the game.
 */
using System;
using UnityEngine;

public class CamionManejo : MonoBehaviour {
	
	private LevelManager levelManager;
	public Transform CenterOfMass;
	private RotableGui volante;
	private PedalAcelerador pedalAcelerador;
	private PedalFreno pedalFreno;
	public PalancaCambios palancaCambios;
	public WheelCollider FrontLeftWheel;
	public WheelCollider FrontRightWheel;
	public WheelCollider MiddleLeftWheel;
	public WheelCollider MiddleRightWheel;
	public AudioClip CrashSound;
	public AudioClip AirStopSound;
	/// <summary>
	/// CurrentGear indexes GearRatio every physics step, and torque is divided by the selected
	/// ratio.
	/// </summary>
	public float[] GearRatio;
	public int CurrentGear;
	/// <summary>
	/// Rigidbody speed caps above which motor torque is set to 0; MaxSpeedFwd also scales the
	/// engine pitch.
	/// </summary>
	public float MaxSpeedFwd = 6;
    public float MaxSpeedRev = 3;
    public float EngineTorque = 230f;
    public float MaxEngineRPM = 3000f;
    public float MinEngineRPM = 1000f;
    public float BrakeTorque = 1000f;
	private float EngineRPM;
	public bool AttachedTrailer;
	public GameObject tutorialObjects;
	private bool permitirAirStopSound;
	public AudioSource soundBack;
	
	//Reverse Material
	private Material lightMaterial;
	private Material difuseMaterial;
	private Renderer reverseLight_1;
	private Renderer reverseLight_2;
	private Renderer reverseLight_3;
	private Renderer reverseLight_4;
	private Renderer stopLight_1;
	private Renderer stopLight_2;
	private Renderer stopLight_3;
	private Renderer stopLight_4;
	/// <summary>
	/// These hold the last applied pedal and lever state, so materials are reassigned only on a
	/// change, not every step.
	/// </summary>
	private int lastPedalFreno;
	private bool lastPedalReversa;
	private SmoothFollow cam;
	

	
	void Start () {
		
		// Truck/Shadow is destroyed only when the graphics API string has one of these three names
		// and the device is neither WP8 nor a Tegra GPU.
		if( SystemInfo.graphicsDeviceVersion.Contains("OpenGL ES 2.0") || SystemInfo.graphicsDeviceVersion.Contains("OpenGL ES 3.0") || SystemInfo.graphicsDeviceVersion.Contains("Direct3D")){
			if(Application.platform!=RuntimePlatform.WP8Player && !SystemInfo.graphicsDeviceName.Contains("Tegra"))
				Destroy(GameObject.Find("Truck/Shadow"));
		}
		
		
		cam = GameObject.Find("Main Camera").GetComponent(typeof(SmoothFollow))as SmoothFollow;
		GetComponent<Rigidbody>().centerOfMass = CenterOfMass.localPosition;
		levelManager = GameObject.Find("LevelManager").GetComponent("LevelManager")as LevelManager;
		volante = GameObject.Find("GUIElements/GameControls/TruckControl/Volante").GetComponent("RotableGui")as RotableGui;
		pedalAcelerador = GameObject.Find("GUIElements/GameControls/TruckControl/Acelerador").GetComponent("PedalAcelerador")as PedalAcelerador;
		pedalFreno = GameObject.Find("GUIElements/GameControls/TruckControl/Freno").GetComponent("PedalFreno")as PedalFreno;
		soundBack = GameObject.Find("SoundBack").GetComponent(typeof(AudioSource))as AudioSource;
		
		// Tutorial objects are optional. Update toggles them only when this find succeeds or the
		// field was set in the inspector.
		if(GameObject.Find("Trailer/TutorialObjects"))
			tutorialObjects =  GameObject.Find("Trailer/TutorialObjects");
		
		// Sets the global time scale to 1, so physics and deltaTime run at normal rate whatever
		// value was left before.
		Time.timeScale = 1;
		
		reverseLight_1 = GameObject.Find("ReverseLight_1").GetComponent(typeof(Renderer))as Renderer;
		reverseLight_2 = GameObject.Find("ReverseLight_2").GetComponent(typeof(Renderer))as Renderer;
		
		stopLight_1 = GameObject.Find("StopLight_1").GetComponent(typeof(Renderer))as Renderer;
		stopLight_2 = GameObject.Find("StopLight_2").GetComponent(typeof(Renderer))as Renderer;
		
		// LucesStop and PalancaCambios swap the light renderers between these two Resources
		// materials.
		lightMaterial = Resources.Load("lightMaterial")as Material;
		difuseMaterial = Resources.Load("difuseMaterial")as Material;
		
	}

	void Update () {
		if(tutorialObjects)
		if(AttachedTrailer)
			tutorialObjects.SetActive(false);
		else
			tutorialObjects.SetActive(true);
		
	}
	
	
	void FixedUpdate(){
		// Average front wheel rpm times the current ratio; for example, 100 and 120 rpm with ratio
		// 20 gives 2200.
		EngineRPM = ((FrontLeftWheel.rpm + FrontRightWheel.rpm)/2) * GearRatio[CurrentGear];
		ShiftGears();
		 
		// Pitch is 0.8 + 0.8 * speed / MaxSpeedFwd: 0.8 at rest and 1.6 at speed 6 with the
		// default cap.
		float speedRatio = 0.8f / MaxSpeedFwd;
	    float vol = Mathf.Abs((speedRatio * GetComponent<Rigidbody>().velocity.magnitude) + 0.8f);
		this.audio.pitch=vol;
		this.LucesStop();
		
		MiddleLeftWheel.brakeTorque = BrakeTorque * pedalFreno.brake;
		MiddleRightWheel.brakeTorque = BrakeTorque * pedalFreno.brake;
		
		// With neither pedal pressed, a small 50 brake torque stands in for engine drag and slows
		// the truck.
		if(pedalAcelerador.forward==0&&pedalFreno.brake==0){
			MiddleLeftWheel.brakeTorque = 50;
			MiddleRightWheel.brakeTorque = 50;
		}
		
		this.PalancaCambios();
		
		// The wheel angle is negated and divided by 5, so a volante angle of 100 gives a -20
		// degree steer.
		FrontLeftWheel.steerAngle = -volante.angle/5;
		FrontRightWheel.steerAngle= -volante.angle/5;
		
		// Assigned after the pedal values, so full brake wins once the game has ended.
		if(LevelManager.gameEnded)
		{
			MiddleLeftWheel.brakeTorque = BrakeTorque;
			MiddleRightWheel.brakeTorque = BrakeTorque;
		}
		
		// Set above 0.5 speed and cleared below 0.01, a hysteresis band between the two states.
		if(GetComponent<Rigidbody>().velocity.magnitude < 0.01f&&permitirAirStopSound)
			permitirAirStopSound = false;
			
		if(GetComponent<Rigidbody>().velocity.magnitude > 0.5f)
			permitirAirStopSound = true;
		    
	}
		
		
	void ShiftGears() 
	{	
		// Scans from gear 0 upward and takes the first ratio that keeps front-left rpm under the
		// maximum; with none, the gear stays. For example, 200 rpm with ratios {20,10,5} and a
		// maximum of 3000: 4000 fails, 2000 passes, so gear 1.
		if ( EngineRPM >= MaxEngineRPM) {
			
			int AppropriateGear = CurrentGear;
			
			for(int i=0;i<GearRatio.Length;i++ ) {
				if ( FrontLeftWheel.rpm * GearRatio[i] < MaxEngineRPM ) {
					AppropriateGear = i;
					break;
				}
			}
		
			
			CurrentGear = AppropriateGear;
		}
		
		// Scans from the highest index down for the first ratio above the minimum. Both blocks
		// test the EngineRPM computed before the call.
		if ( EngineRPM <= MinEngineRPM ) {
			int AppropriateGear = CurrentGear;
		
			for ( int j = GearRatio.Length-1;j >= 0;j-- ) {
				if ( FrontLeftWheel.rpm * GearRatio[j] > MinEngineRPM ) {
					AppropriateGear = j;
					break;
				}
			}
		
			CurrentGear = AppropriateGear;
		}
	}
	
	
	
	/// <summary>
	/// Fires every physics step while overlapping WinPoint, so it wins once the truck comes to rest
	/// there, with the trailer attached if the level requires one.
	/// </summary>
	void OnTriggerStay( Collider other){
		
		if(other.name=="WinPoint")
		if(GetComponent<Rigidbody>().velocity.magnitude < 0.01f&&!LevelManager.gameEnded)
			if(levelManager.requireTrailerToWin){
				if(AttachedTrailer)
					levelManager.Win();
			}else 
				levelManager.Win();
		
		
	}
	

	
	void OnCollisionEnter( Collision collision ) {
		
		// Names and tags in this list (bridge, ground, ramp, trailer parts, anything under a root
		// named Trailer) never count as crashes, and neither does any hit once gameEnded is set.
		if(collision.collider.name!="Puente" && collision.collider.transform.root.name!="Trailer" && collision.collider.name!="Ground" && collision.collider.tag!="Ground" && collision.collider.name!="Subida" && collision.collider.name!="Acoplado" && collision.collider.name!="EngancheAcoplado" &&!LevelManager.gameEnded){
			GetComponent<AudioSource>().PlayOneShot(CrashSound);
			
			//Cool Camera on crash
			levelManager.GameOver("Oh no, you have crashed!");
			// Spawns the crash target at the first contact point with the truck's rotation and
			// makes the follow camera track it.
			GameObject target = (GameObject)Instantiate(Resources.Load("TargetCrashCamera"), collision.contacts[0].point, this.transform.rotation);
			cam.target = target.transform;
		}
		
	}
	
	/// <summary>
	/// brake 1 gives red lightMaterial and 0 gives gray difuseMaterial. lastPedalFreno starts at 0,
	/// so nothing is repainted until the first press.
	/// </summary>
	void LucesStop(){
		if(pedalFreno.brake != 0){
			if(pedalFreno.brake != lastPedalFreno){
				lastPedalFreno = pedalFreno.brake;
				
				stopLight_1.material = lightMaterial;
				stopLight_1.material.color = Color.red;
				stopLight_2.material = lightMaterial;
				stopLight_2.material.color = Color.red;
			}
		}else{
			
			if(pedalFreno.brake != lastPedalFreno){
				lastPedalFreno = pedalFreno.brake;
				
				stopLight_1.material = difuseMaterial;
				stopLight_1.material.color = Color.gray;
				stopLight_2.material = difuseMaterial;
				stopLight_2.material.color = Color.gray;
			}
		}
		
	}
	
	void PalancaCambios(){
		
		if(palancaCambios.palancaReversa == false)
		{
			// Torque per middle wheel is EngineTorque / ratio * forward; for example, 230 / 10 =
			// 23 with the pedal down, and 0 when released.
			MiddleLeftWheel.motorTorque = ( EngineTorque / GearRatio[CurrentGear])*(pedalAcelerador.forward);
			MiddleRightWheel.motorTorque = ( EngineTorque / GearRatio[CurrentGear])*(pedalAcelerador.forward);
			
			
			if(palancaCambios.palancaReversa != lastPedalReversa)
			{
				lastPedalReversa = palancaCambios.palancaReversa;
				reverseLight_1.material = difuseMaterial;
				reverseLight_2.material = difuseMaterial;
				
			}
			
			if(GetComponent<Rigidbody>().velocity.magnitude > MaxSpeedFwd){
				MiddleLeftWheel.motorTorque=0;
				MiddleRightWheel.motorTorque=0;
			}
			
		}
		
		
		// Same torque with its sign negated, cut to 0 above MaxSpeedRev. The reverse lights light
		// up only on the frame the lever changes.
		if(palancaCambios.palancaReversa)
		{
			MiddleLeftWheel.motorTorque = (EngineTorque / GearRatio[CurrentGear])*(pedalAcelerador.forward)*-1;
			MiddleRightWheel.motorTorque = (EngineTorque / GearRatio[CurrentGear])*(pedalAcelerador.forward)*-1;
			
			if(palancaCambios.palancaReversa != lastPedalReversa)
			{
				lastPedalReversa = palancaCambios.palancaReversa;
				reverseLight_1.material = lightMaterial;
				reverseLight_2.material = lightMaterial;
				
			}	
			
			
			if(GetComponent<Rigidbody>().velocity.magnitude > MaxSpeedRev){
				MiddleLeftWheel.motorTorque=0;
				MiddleRightWheel.motorTorque=0;
			}
		}
		
		
		
	}
	
}
