/*
 * Slides the trailer's coupling guide onto the truck's hook when Car asks for a connection, then
 * parents it to the hook so it follows the truck. The kinematic flag doubles as the attached
 * state: MakeConnection sets it, DisconnectTrailer clears it, and Update copies it into
 * game.connected every frame.
 */
using UnityEngine;

[System.Serializable]
public class Guide : MonoBehaviour {
	
	Vector3 cPos;
	Vector3 hookPos;
	float timer;
	bool connect;
	
	public float connectSpeed;
	
	game gameScript;
	
	GameObject hookObj;
	public void Start ()
	{
		gameScript = GameObject.FindGameObjectWithTag("game").GetComponent<game>();
	}
	
	public void Update(){
		if(gameObject.rigidbody.isKinematic){
			gameScript.connected = true;
		}
		else{
			gameScript.connected = false;
		}
	}
	
	public void FixedUpdate(){
				
		ConnectTrailer();
	}
	
	public void MakeConnection()
	{
		rigidbody.isKinematic = true;
		cPos = transform.position;
		hookObj = GameObject.FindGameObjectWithTag("hook");
		hookPos = hookObj.transform.position;
				
		connect = true;
    }
	
	public void DisconnectTrailer()
	{
		gameObject.transform.parent = null;
		rigidbody.isKinematic = false;
	}
	
	public void ConnectTrailer(){
		if(connect){
			// timer rises from 0 to 1 at connectSpeed per second; hookPos is sampled again each
			// step so the lerp follows a moving hook, and the final step snaps exactly onto it and
			// parents the guide.
			if(timer < 1f){
				timer += (connectSpeed*Time.deltaTime);
				
				hookPos = hookObj.transform.position;
			
				transform.position = Vector3.Lerp(cPos, hookPos, timer);
			}
			else{
				transform.position = hookPos;
				connect = false;
				timer = 0;
				gameObject.transform.parent = hookObj.transform;
			}
		}
	}
}
