using System;
using UnityEngine;

// One run of the level with touches on the pads: hitch, drive and steer, park, and on to the next scene.
public static class Program {
	public static void Main() {
		Level.Build();
		Level.Run(1);
		Console.WriteLine("scene " + Application.loadedLevel + ", HUD: " + Level.Hud());

		Level.Touch("Connect Pad");
		Level.Run(3);
		Level.Lift();
		Level.Run(30);
		GameObject guide = GameObject.FindGameObjectWithTag("guide");
		Console.WriteLine("hitched: guide on " + guide.transform.parent.name + " at " + guide.transform.position + ", Connect Pad shows " + GameObject.Find("Connect Pad").GetComponent<GUITexture>().texture.name + ", HUD: " + Level.Hud());

		Level.Touch("Gas Pad");
		Level.Touch("Single Joystick", 0.8f);
		Level.Run(10);
		Car car = GameObject.FindGameObjectWithTag("car").GetComponent<Car>();
		Console.WriteLine("driving: motorTorque " + car.backLeft.motorTorque + ", steerAngle " + car.frontLeft.steerAngle);
		Level.Lift();

		// Standing in for the physics: the truck and the trailer come to rest in their spots.
		Level.Shift(new Vector3(0, 0, 30), "car", "carsensor", "hook", "trailer", "sensor", "guide");
		Level.Run(2);
		Console.WriteLine("parked, HUD: " + Level.Hud());
		while (Application.loadedLevel == 2) Level.Run(1);
		Console.WriteLine("scene " + Application.loadedLevel + " loaded, SiradakiLevel " + PlayerPrefs.GetInt("SiradakiLevel"));
	}
}
