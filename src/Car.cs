/*
 * Drives the player's truck each physics step from four on-screen Joystick pads found by object
 * name in Start: brake, gas, steering and connect. FixedUpdate turns pad taps into brake or motor
 * torque on all four WheelColliders and eases the front steer angle toward the stick side.
 * Obstacle collisions, and calls from the cargo and trailer scripts, set flags that cut the gas
 * and are reported to the game script, which calls Clear and OutOfTime back. Update turns a fresh
 * tap of the connect pad into attaching or releasing the trailer guide.
 */
using UnityEngine;

[System.Serializable]
public class Car : MonoBehaviour {
	
	public WheelCollider frontRight;
	public WheelCollider frontLeft;
	public WheelCollider backRight;
	public WheelCollider backLeft;
	
	public float maxAngle;
	public float maxTorque;
	
	public int brakeTorque;
	
	[HideInInspector]
	public float wheelAngle = 0;
	public float turnSpeed;
	
	[HideInInspector]
	public bool lostObj = false;
	
	[HideInInspector]
	public bool crashed = false;
	
	[HideInInspector]
	public bool outOfTime = false;
	
	[HideInInspector]
	public bool clear = false;
	
	[HideInInspector]
	public game gameScript;
	
	public Joystick joySteer;
	public Joystick joyGas;
	public Joystick joyBrake;
	public Joystick joyConnect;
	
	private bool connectPhase;
	
	public int carSpeed;
		
	public void Start()
	{
		// Putting the center of mass below the body origin makes the rigidbody less prone to
		// tipping in turns.
		rigidbody.centerOfMass = new Vector3(0f,-0.05f,0f);
		gameScript = GameObject.FindGameObjectWithTag("game").GetComponent<game>();
		
		joySteer = GameObject.Find("Single Joystick").GetComponent<Joystick>();
		joyBrake = GameObject.Find("Brake Pad").GetComponent<Joystick>();
		joyGas = GameObject.Find("Gas Pad").GetComponent<Joystick>();
		joyConnect = GameObject.Find("Connect Pad").GetComponent<Joystick>();
	}
	
	// we're using fixedupdate to tune into Unity's physics engine
	
	public void FixedUpdate(){
		// Speed is refreshed only while the brake is untouched, so the value from before a press
		// decides between braking and reversing: pressing while moving keeps braking, and reverse
		// engages only if the press starts with carSpeed at 0. Example: 2 m/s times 5 gives 10.
		if(joyBrake.tapCount == 0){
			//calculate the speed
			carSpeed = (int)(rigidbody.velocity.magnitude*5);
		}
		
		if(joyBrake.tapCount>0||clear){
			// carSpeed is an int, so this test just means "not zero". Below 0.2 m/s it truncates
			// to 0. Once cleared, the truck keeps braking at a stop instead of reversing.
			if(carSpeed > 0.01f || carSpeed < -0.01f || clear){
				//set the brake torque for each wheel
				backLeft.brakeTorque = brakeTorque;
				backRight.brakeTorque = brakeTorque;
				frontLeft.brakeTorque = brakeTorque;
				frontRight.brakeTorque = brakeTorque;
				backLeft.motorTorque = 0;
				backRight.motorTorque = 0;
				frontLeft.motorTorque = 0;
				frontRight.motorTorque = 0;
			}
			else
			{
				backRight.brakeTorque = 0;
				backLeft.brakeTorque = 0;
				frontRight.brakeTorque = 0;
				frontLeft.brakeTorque = 0;
										
				// Holding the brake from a standstill drives all four wheels backward with the
				// same torque the gas pad applies forward.
				backRight.motorTorque = maxTorque * -1 * Time.deltaTime;
				backLeft.motorTorque = maxTorque * -1 * Time.deltaTime;
				frontRight.motorTorque = maxTorque * -1 * Time.deltaTime;
				frontLeft.motorTorque = maxTorque * -1 * Time.deltaTime;
			}
			
		}
		else{
			backRight.brakeTorque = 0;
			backLeft.brakeTorque = 0;
			frontRight.brakeTorque = 0;
			frontLeft.brakeTorque = 0;
			
			// Gas works only while no failure flag and no clear flag is set; otherwise torque
			// drops to zero and the truck coasts.
			if(joyGas.tapCount>0 && !crashed && !lostObj && !outOfTime && !clear){
				backRight.motorTorque = maxTorque * 1 * Time.deltaTime;
				backLeft.motorTorque = maxTorque * 1 * Time.deltaTime;
				frontRight.motorTorque = maxTorque * 1 * Time.deltaTime;
				frontLeft.motorTorque = maxTorque * 1 * Time.deltaTime;
			}
			else{
				backRight.motorTorque = 0;
				backLeft.motorTorque = 0;
				frontLeft.motorTorque = 0;
				frontRight.motorTorque = 0;
			}
		}
					
		//in your update, you need to determine how your car is turning
		//horizontalAxis is a number, between -1 and 1. 1 means you're pressing right, -1 means your pressing left
		if(joySteer.position.x!=0){
			float horizAxis;
		
			horizAxis = joySteer.position.x;
			if(horizAxis<0){
				// The angle moves by turnSpeed per second and is snapped to the limit on the step
				// after passing it, so it can overshoot for one step. Example: turnSpeed 60 at
				// 0.02 s steps moves 1.2 degrees a step, so 29.5 becomes 30.7, then 30 when
				// maxAngle is 30.
				if(wheelAngle> -maxAngle){
					wheelAngle -= turnSpeed * Time.deltaTime;
				}
				else{
					wheelAngle = -maxAngle;
				}
			}
			if(horizAxis>0){
				if(wheelAngle<maxAngle){
					wheelAngle += turnSpeed * Time.deltaTime;
				}
				else{
					wheelAngle = maxAngle;
				}
			}
						
			frontRight.steerAngle = wheelAngle;
			frontLeft.steerAngle = wheelAngle;
		}
	}
	
	public void Update(){
		
		// connectPhase stays set until the pad is released, so a held press makes only one connect
		// or disconnect attempt.
		if(joyConnect.tapCount>0){
			if(!connectPhase){
				GameObject guide;
				guide = GameObject.FindGameObjectWithTag("guide");
				GameObject hook;
				hook = GameObject.FindGameObjectWithTag("hook");
				
				float dist;
				dist = Vector3.Distance(guide.transform.position, hook.transform.position);
				// The guide must be within 0.3 units of the hook; a kinematic guide counts as
				// already attached, so the tap releases it instead.
				if(dist<0.3f){
					if(!guide.rigidbody.isKinematic){
						guide.GetComponent<Guide>().MakeConnection();
					}
					else{
						guide.GetComponent<Guide>().DisconnectTrailer();
					}
				}
				connectPhase = true;
			}
		}
		else{
			connectPhase = false;
		}
	}
	
	public void OnCollisionEnter(Collision col)
	{
		string tag;
		tag = col.gameObject.tag;
		
		// Only these tags end the run; contacts with anything else, such as the ground, are
		// ignored.
		if(tag=="cone"||tag=="baricade"||tag=="crate"||tag=="fence"||tag=="pole"||tag=="wall"||tag=="block"||tag=="pipe"){
			Crashed();
		}
	}
	
	public void Crashed()
	{
		// The flag stops the gas in FixedUpdate, and game then shows the crash banner and restarts
		// after its delay.
		crashed = true;
		gameScript.Crashed();
	}
	
	public void LostObject()
	{
		lostObj = true;
		gameScript.CargoLost();
	}
	
	public void OutOfTime()
	{
		// This does not call back into game, because game's own OutOfTime is what calls it.
		outOfTime = true;
		
	}
	
	public void Clear()
	{
		// Makes FixedUpdate brake on every step, holding the truck still while game waits to load
		// the next level.
		clear = true;
	}
}
