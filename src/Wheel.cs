/*
 * Keeps a visible wheel on its WheelCollider each frame: a downward raycast places it on the
 * ground, or at full suspension drop when nothing is hit, and it is turned by the steer angle plus
 * a spin summed from rpm.
 */
using UnityEngine;

[System.Serializable]
public class Wheel : MonoBehaviour
{
	
	public WheelCollider wCollider;
	float wheelRotation;
	
	
	public void Awake()
	{
		wheelRotation = 0;
	}
	
	
	public void Update()
	{
		RaycastHit hit;
		Vector3 wheelPosition;
		
		if (Physics.Raycast(wCollider.transform.position, -wCollider.transform.up, out hit, wCollider.radius+wCollider.suspensionDistance))
		{
			wheelPosition = hit.point + wCollider.transform.up * wCollider.radius;
		}
		else
		{
			wheelPosition = wCollider.transform.position - wCollider.transform.up * wCollider.suspensionDistance;
		}
		
		transform.position = wheelPosition;
		transform.rotation = wCollider.transform.rotation * Quaternion.Euler(wheelRotation, wCollider.steerAngle, 0);
		
		// rpm times 6 converts revolutions per minute to degrees per second (360 / 60).
		wheelRotation += wCollider.rpm * 6 * Time.deltaTime;
	}
}
