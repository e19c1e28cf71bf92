/*
 * Reports a crash through the car's script when the trailer hits an obstacle; its tag list differs
 * from the truck's, adding garadge and leaving out crate and wall.
 */
using UnityEngine;

[System.Serializable]
public class Trailer : MonoBehaviour {

	Car carScript;
	
	public void Awake()
	{
		carScript = GameObject.FindGameObjectWithTag("car").GetComponent<Car>();
	}
	
	public void OnCollisionEnter(Collision col)
	{
		string tg;
		tg = col.gameObject.tag;
		
		if(tg=="cone" || tg=="baricade" || tg=="fence" || tg=="pole" || tg=="garadge" ||tg=="block" || tg=="pipe"){
			carScript.Crashed();
		}
	}
}
