/*
 * Each frame, sets carParked on the game script when at least four carsensor objects lie inside
 * this object's collider bounds and the car moves under 0.5 km/h, and clears it otherwise; with no
 * car-tagged object the flag is left alone.
 */
using UnityEngine;

[System.Serializable]
public class CarParkingSpot : MonoBehaviour {
	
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
		float carSpeed;
		
		GameObject car;
		car = GameObject.FindGameObjectWithTag("car");
		
		if(car){
			spotBounds = gameObject.collider.bounds;

			GameObject[] sensors;
			sensors = GameObject.FindGameObjectsWithTag("carsensor");
			foreach (GameObject sensor in sensors)
			{
				if (spotBounds.Contains(sensor.transform.position))
				i++;
			}
			
			if(i>=4){
				// Velocity in m/s times 3.6 gives km/h.
				carSpeed = car.rigidbody.velocity.magnitude * 3.6f;
				if(carSpeed<0.5f){
					gameScript.carParked = true;
				}
				else{
					gameScript.carParked = false;
				}
			}
			else{
				gameScript.carParked = false;
			}
		}
	}
}
