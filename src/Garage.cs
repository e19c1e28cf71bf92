/*
 * Serves as a parking target for the car, the trailer, or both, chosen by the two inspector flags.
 * Each frame it counts sensor objects inside this object's collider bounds: at least four
 * carsensor objects for the car and at least five sensor objects for the trailer. It then sets
 * carParked or trailerParked on the game script when the count is met and that vehicle moves under
 * 0.5 km/h (speed in m/s times 3.6), and clears the flag otherwise.
 */
using UnityEngine;

[System.Serializable]
public class Garage : MonoBehaviour {
	
	public bool parkCar;
	public bool parkTrailer;
	
	game gameScript;
	
	public void Start() {
		gameScript = GameObject.FindGameObjectWithTag("game").GetComponent<game>();
		
		// When parkCar is set, it takes precedence and the trailer check is switched off.
		if(parkCar){
			parkTrailer = false;
		}
	}
	
	public void Update() {
		
		int i = 0;
		Bounds carSpotBounds;
		float carSpeed;
		
		int j = 0;
		Bounds trailerSpotBounds;
		float trailerSpeed;
		
		if(parkCar){
			GameObject car;
			car = GameObject.FindGameObjectWithTag("car");
			if(car){
				carSpotBounds = gameObject.collider.bounds;

				GameObject[] carSensors;
				carSensors = GameObject.FindGameObjectsWithTag("carsensor");
				foreach (GameObject carSensor in carSensors)
				{
					if (carSpotBounds.Contains(carSensor.transform.position))
					i++;
				}
				
				if(i>=4){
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
		
		if(parkTrailer){
			GameObject trailer;
			trailer = GameObject.FindGameObjectWithTag("trailer");
			if(trailer){

				trailerSpotBounds = gameObject.collider.bounds;

				GameObject[] trailerSensors;
				trailerSensors = GameObject.FindGameObjectsWithTag("sensor");
				foreach (GameObject trailerSensor in trailerSensors)
				{
					if (trailerSpotBounds.Contains(trailerSensor.transform.position))
					j++;
				}
				
				if(j>=5){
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
}
