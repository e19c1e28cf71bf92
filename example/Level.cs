using System.Linq;
using UnityEngine;

// The engine's host part: builds the level scene in code, with the Inspector's values, gives touches
// and runs frames of the player loop.
public static class Level {
	public const float Step = 0.02f;

	// Scene 2 of four: the truck at the origin facing +z, the trailer behind it, the spots 30 ahead.
	// With garages, two Garage spots stand where the CarParkingSpot and the parkingspot would.
	public static void Build(bool garages = false) {
		Application.levelCount = 4;
		Application.LoadLevel(2);

		GameObject gameObject = Make("game", "game", Vector3.zero);
		game gameScript = gameObject.AddComponent<game>();
		gameScript.timeLeft = 120;
		gameScript.timerDelay = 1;
		gameScript.connectedTex = new Texture2D { name = "connected" };
		gameScript.disConnectedTex = new Texture2D { name = "disconnected" };
		PauseMenu pause = gameObject.AddComponent<PauseMenu>();
		pause.mainMenuSceneName = "MainMenu";
		pause.levelMenuSceneName = "LevelMenu";

		GameObject truck = Make("truck", "car", new Vector3(0, 0.5f, 0));
		truck.AddComponent<Rigidbody>();
		Car car = truck.AddComponent<Car>();
		car.maxTorque = 3000;
		car.brakeTorque = 50;
		car.maxAngle = 30;
		car.turnSpeed = 100;
		car.frontRight = WheelAt("frontRight", 1, 1.5f);
		car.frontLeft = WheelAt("frontLeft", -1, 1.5f);
		car.backRight = WheelAt("backRight", 1, -1.5f);
		car.backLeft = WheelAt("backLeft", -1, -1.5f);
		foreach (float x in new[] { -1f, 1f })
			foreach (float z in new[] { -2f, 2f })
				Make("carsensor", "carsensor", new Vector3(x, 0.5f, z));
		Make("hook", "hook", new Vector3(0, 0.5f, -2.5f));

		GameObject trailer = Make("trailer", "trailer", new Vector3(0, 0.5f, -6));
		trailer.AddComponent<Rigidbody>();
		trailer.AddComponent<Trailer>();
		foreach (Vector3 p in new[] { new Vector3(-1, 0.5f, -3.5f), new Vector3(1, 0.5f, -3.5f), new Vector3(0, 0.5f, -6), new Vector3(-1, 0.5f, -8.5f), new Vector3(1, 0.5f, -8.5f) })
			Make("sensor", "sensor", p);
		GameObject guide = Make("guide", "guide", new Vector3(0, 0.5f, -2.7f));
		guide.AddComponent<Rigidbody>();
		guide.AddComponent<Guide>().connectSpeed = 2;
		GameObject cargo = Make("cargo", "Untagged", new Vector3(0, 1.5f, -6));
		cargo.AddComponent<Rigidbody>();
		cargo.AddComponent<Cargo>();

		if (garages) {
			Spot("trailer garage", new Vector3(0, 0.5f, 24), new Vector3(4, 2, 7)).AddComponent<Garage>().parkTrailer = true;
			Garage carGarage = Spot("car garage", new Vector3(0, 0.5f, 30), new Vector3(4, 2, 6)).AddComponent<Garage>();
			carGarage.parkCar = true;
			carGarage.parkTrailer = true;
		}
		else {
			Spot("car spot", new Vector3(0, 0.5f, 30), new Vector3(4, 2, 6)).AddComponent<CarParkingSpot>();
			Spot("trailer spot", new Vector3(0, 0.5f, 24), new Vector3(4, 2, 7)).AddComponent<parkingspot>();
		}
		Spot("ground", new Vector3(0, -0.5f, 0), new Vector3(200, 1, 200));

		Pad("Single Joystick", new Rect(20, 20, 100, 100));
		Pad("Brake Pad", new Rect(800, 20, 80, 80));
		Pad("Gas Pad", new Rect(900, 20, 80, 80));
		Pad("Connect Pad", new Rect(900, 120, 80, 80));
	}

	static GameObject Make(string name, string tag, Vector3 position) {
		GameObject o = new GameObject(name);
		o.tag = tag;
		o.transform.position = position;
		return o;
	}

	// A WheelCollider on the truck and the wheel mesh that follows it.
	static WheelCollider WheelAt(string name, float x, float z) {
		WheelCollider wheel = Make(name, "Untagged", new Vector3(x, 0.5f, z)).AddComponent<WheelCollider>();
		wheel.radius = 0.4f;
		wheel.suspensionDistance = 0.2f;
		new GameObject(name + " mesh").AddComponent<Wheel>().wCollider = wheel;
		return wheel;
	}

	static GameObject Spot(string name, Vector3 center, Vector3 size) {
		GameObject spot = Make(name, "Untagged", center);
		spot.AddComponent<Collider>().bounds = new Bounds(center, size);
		return spot;
	}

	static void Pad(string name, Rect rect) {
		GameObject pad = new GameObject(name);
		pad.AddComponent<GUITexture>().pixelInset = rect;
		pad.AddComponent<Joystick>();
	}

	// A finger on the pad, x and y across it from -1 to 1; it stays until Lift.
	public static void Touch(string pad, float x = 0, float y = 0) {
		Rect r = GameObject.Find(pad).GetComponent<GUITexture>().pixelInset;
		Input.touches.Add(new Touch { position = new Vector2(r.x + r.width * (1 + x) / 2, r.y + r.height * (1 + y) / 2), tapCount = 1 });
	}

	public static void Lift() { Input.touches.Clear(); }

	public static void Run(int frames) {
		for (int i = 0; i < frames; i++) Engine.Frame(Step);
	}

	// Standing in for the physics: moves the objects with these tags.
	public static void Shift(Vector3 by, params string[] tags) {
		foreach (GameObject o in Engine.scene)
			if (tags.Contains(o.tag)) o.transform.position += by;
	}

	public static string Hud() { return string.Join(", ", GUI.drawn); }
}
