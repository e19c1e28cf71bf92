/*
 * Lowers the cargo's center of mass, and reports lost cargo to the car on any contact other than a
 * trailer or another crate.
 */
using UnityEngine;

[System.Serializable]
public class Cargo : MonoBehaviour {
	
	Car carScript;
	
	public void Awake()
	{
		gameObject.rigidbody.centerOfMass = new Vector3(0f,-0.35f,0f);
		carScript = GameObject.FindGameObjectWithTag("car").GetComponent<Car>();
	}
	
	public void OnCollisionEnter(Collision col)
	{
		string tg;
		tg = col.gameObject.tag;
		
		if(tg != "trailer" && tg != "crate"){
			carScript.LostObject();
		}
	}
}
