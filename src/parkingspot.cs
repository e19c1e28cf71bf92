/*
 * Trailer counterpart of the car parking spot: each frame it counts sensor-tagged objects inside
 * this object's collider bounds, and sets game.trailerParked when at least five are inside and the
 * trailer moves under 0.5 km/h, clearing it otherwise. With no trailer-tagged object the flag is
 * left untouched.
 */
using UnityEngine;

[System.Serializable]
public class parkingspot : MonoBehaviour {
	
	bool parked;
	
	game gameScript;
	public void Start ()
	{
		gameScript = GameObject.FindGameObjectWithTag("game").GetComponent<game>();		
	}
	
	public void Update ()
	{
		int i = 0;
		Bounds spotBounds;
		float trailerSpeed;
		
		GameObject trailer;
		trailer = GameObject.FindGameObjectWithTag("trailer");
				
		if(trailer){
			spotBounds = gameObject.collider.bounds;

			GameObject[] sensors;
			sensors = GameObject.FindGameObjectsWithTag("sensor");
			foreach (GameObject sensor in sensors)
			{
				if (spotBounds.Contains(sensor.transform.position))
				i++;
			}
			
			//how many sensors are in the box at the same time, a total of 5 is correct
			
			if(i>=5){
				// Velocity in m/s times 3.6 gives km/h, so the threshold is about 0.14 m/s.
				trailerSpeed = trailer.rigidbody.velocity.magnitude * 3.6f;
				if(trailerSpeed<0.5f){
					gameScript.trailerParked = true;
				}
				else{
					gameScript.trailerParked = false;
				}
			}
			else{
				gameScript.trailerParked = false;
			}
		}
	}
}
