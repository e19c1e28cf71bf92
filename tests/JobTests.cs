/*
 * Drives the level's scenes through whole frames of Level.Step, 0.02 s, in place of a player and
 * of physics: touches, key presses, clicks, direct OnCollisionEnter calls and position shifts. It
 * then checks wheels, hitch, HUD labels, countdown, pause settings and scene loads, so torques and
 * angles come out as rates times 0.02. The pads are built last, so their Joystick Update runs
 * after the truck's scripts and a touch is seen a frame late; most checks run two frames for that.
 */
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of ../shared/jobs.md, through the example's level scene and the player loop, then
// the rules the jobs rest on.
public class JobTests {
	Car car;
	game g;

	/// <summary>
	/// xUnit makes a new instance per test, so this runs before each one. It drops held touches,
	/// undoes any Quit, and rebuilds scene 2, whose LoadLevel outside a frame empties the old
	/// objects at once.
	/// </summary>
	public JobTests() {
		Level.Lift();
		Application.isPlaying = true;
		Load(false);
	}

	void Load(bool garages) {
		Level.Build(garages);
		Level.Run(1);
		car = GameObject.FindGameObjectWithTag("car").GetComponent<Car>();
		g = GameObject.FindGameObjectWithTag("game").GetComponent<game>();
	}

	WheelCollider[] Wheels() { return new[] { car.frontRight, car.frontLeft, car.backRight, car.backLeft }; }

	static Collision With(string tag) {
		GameObject other = new GameObject(tag);
		other.tag = tag;
		return new Collision { gameObject = other };
	}

	static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

	/// <summary>
	/// GetKeyDown and GetKeyUp last one frame, so the press and the release each get a frame.
	/// </summary>
	static void Key(KeyCode key) {
		Input.SetKey(key, true);
		Level.Run(1);
		Input.SetKey(key, false);
		Level.Run(1);
	}

	// Standing in for the physics: the truck's and the trailer's sensors come to rest in their spots.
	static void SensorsIntoSpots() { Level.Shift(new Vector3(0, 0, 30), "carsensor", "sensor"); }

	static void Click(float x, float y) {
		Input.click = new Vector2(x, y);
		Level.Run(1);
	}

	// timerDelay is 1 s: after it the scene is unloaded and the scene asked for recorded.
	static void LoadsAfterDelay(int level) {
		// 60 frames of 0.02 s are 1.2 s, past the 1 s delay; a load asked for during a frame
		// applies when that frame ends.
		Level.Run(60);
		Assert.Empty(Engine.scene);
		Assert.Equal(level, Application.loadedLevel);
	}

	[Fact]
	public void Drive() {
		Level.Touch("Gas Pad");
		Level.Run(2);
		// maxTorque 3000 × 0.02 gives 60.
		Assert.All(Wheels(), w => Assert.Equal(car.maxTorque * Level.Step, w.motorTorque));
		Assert.All(Wheels(), w => Assert.Equal(0, w.brakeTorque));
	}

	[Fact]
	public void BrakeThenReverse() {
		car.rigidbody.velocity = new Vector3(0, 0, 4);
		Level.Touch("Brake Pad");
		Level.Run(1);
		car.rigidbody.velocity = Vector3.zero;
		Level.Run(1);
		// The speed is not sampled while the brake is held: it still brakes.
		Assert.All(Wheels(), w => Assert.Equal(car.brakeTorque, w.brakeTorque));
		Assert.All(Wheels(), w => Assert.Equal(0, w.motorTorque));
		// A fresh press at rest is expected to reverse at −3000 × 0.02 = −60.
		Level.Lift();
		Level.Run(2);
		Level.Touch("Brake Pad");
		Level.Run(2);
		Assert.All(Wheels(), w => Assert.Equal(-car.maxTorque * Level.Step, w.motorTorque));
		Assert.All(Wheels(), w => Assert.Equal(0, w.brakeTorque));
	}

	[Fact]
	public void Steer() {
		// x 0.5 puts the finger at 20 + 100 × 1.5 / 2 = 95 px, which Joystick maps back to (95 −
		// 20 − 50) / 50 = 0.5.
		Level.Touch("Single Joystick", 0.5f);
		Level.Run(2);
		// turnSpeed 100 × 0.02 gives 2 degrees; of the two frames only one steers.
		Assert.Equal(car.turnSpeed * Level.Step, car.frontLeft.steerAngle);
		Level.Run(30);
		Assert.Equal(car.maxAngle, car.frontLeft.steerAngle);
		Assert.Equal(car.maxAngle, car.frontRight.steerAngle);
		Level.Lift();
		Level.Touch("Single Joystick", -0.5f);
		Level.Run(2);
		// One frame back from 30: 30 − 2 = 28, compared to four decimals.
		Assert.Equal(car.maxAngle - car.turnSpeed * Level.Step, car.frontRight.steerAngle, 4);
		Level.Lift();
		Level.Run(1);
		float held = car.frontRight.steerAngle;
		Level.Run(5);
		Assert.Equal(held, car.frontRight.steerAngle);
	}

	[Fact]
	public void HitchHeldPressTogglesOnceThenUnhitch() {
		GameObject guide = GameObject.FindGameObjectWithTag("guide");
		Transform hook = GameObject.FindGameObjectWithTag("hook").transform;
		GUITexture pad = Get<GUITexture>("Connect Pad");
		Level.Touch("Connect Pad");
		// The guide starts 0.2 behind the hook; after 13 frames it is kinematic but not seated,
		// and after 30 more it is.
		Level.Run(13);
		Assert.True(guide.rigidbody.isKinematic);
		Assert.NotEqual(hook.position, guide.transform.position);
		Level.Run(30);
		Assert.Same(hook, guide.transform.parent);
		Assert.Equal(hook.position, guide.transform.position);
		Assert.True(g.connected);
		Assert.Same(g.connectedTex, pad.texture);
		// Held through 43 frames, the press hitched only once; a fresh press unhitches.
		Level.Lift();
		Level.Run(2);
		Level.Touch("Connect Pad");
		Level.Run(2);
		Assert.Null(guide.transform.parent);
		Assert.False(guide.rigidbody.isKinematic);
		Assert.Same(g.disConnectedTex, pad.texture);
	}

	[Fact]
	public void CrashStopsCountdownAndGasThenReloads() {
		car.OnCollisionEnter(With("cone"));
		float left = g.timeLeft;
		Level.Touch("Gas Pad");
		Level.Run(2);
		Assert.Contains("crashed", GUI.drawn);
		Assert.Equal(left, g.timeLeft);
		Assert.All(Wheels(), w => Assert.Equal(0, w.motorTorque));
		LoadsAfterDelay(2);
	}

	[Fact]
	public void CargoLostOnAnythingButTrailerOrCrate() {
		Cargo cargo = Get<Cargo>("cargo");
		cargo.OnCollisionEnter(With("trailer"));
		cargo.OnCollisionEnter(With("crate"));
		Level.Run(1);
		Assert.DoesNotContain("cargolost", GUI.drawn);
		cargo.OnCollisionEnter(With("Untagged"));
		Level.Touch("Gas Pad");
		Level.Run(2);
		Assert.Contains("cargolost", GUI.drawn);
		Assert.All(Wheels(), w => Assert.Equal(0, w.motorTorque));
		LoadsAfterDelay(2);
	}

	[Fact]
	public void CountdownShowsTimeAndStopsAtZero() {
		// 125.7 s is two minutes and 5 whole seconds; one frame takes 0.02 off.
		g.timeLeft = 125.7f;
		Level.Run(1);
		Assert.Contains("time 02:05", GUI.drawn);
		Assert.Equal(125.7f - Level.Step, g.timeLeft, 4);
		// From 0.03 the first frame leaves 0.01; the next would go below zero, where the time
		// stops at 0.
		g.timeLeft = 0.03f;
		Level.Touch("Gas Pad");
		Level.Run(4);
		Assert.Contains("outoftime", GUI.drawn);
		Assert.Equal(0, g.timeLeft);
		Assert.All(Wheels(), w => Assert.Equal(0, w.motorTorque));
		LoadsAfterDelay(2);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void ParkingMarksBothOnTheHud(bool garages) {
		Load(garages);
		Assert.Contains("cnpark", GUI.drawn);
		Assert.Contains("tnpark", GUI.drawn);
		// Shifted 30 on z, the truck's sensors land at z 28 and 32, inside the car spot's 27 to
		// 33. The trailer's land at 26.5, 24 and 21.5, inside the trailer spot's 20.5 to 27.5.
		SensorsIntoSpots();
		Level.Run(1);
		Assert.True(g.carParked);
		Assert.True(g.trailerParked);
		Assert.Contains("cpark", GUI.drawn);
		Assert.Contains("tpark", GUI.drawn);
		if (garages) Assert.False(Get<Garage>("car garage").parkTrailer);
	}

	[Fact]
	public void LevelClearBrakesThenLoadsSceneOne() {
		// PlayerPrefs is static and shared across tests, so it is reset first.
		PlayerPrefs.SetInt("SiradakiLevel", 0);
		SensorsIntoSpots();
		Level.Run(3);
		Assert.Contains("clear", GUI.drawn);
		Assert.All(Wheels(), w => Assert.Equal(0, w.motorTorque));
		Assert.All(Wheels(), w => Assert.Equal(car.brakeTorque, w.brakeTorque));
		LoadsAfterDelay(1);
		Assert.Equal(2, PlayerPrefs.GetInt("SiradakiLevel"));
	}

	[Fact]
	public void HelpKeyTogglesAndRestartKeyReloads() {
		Key(KeyCode.F1);
		Assert.True((bool)typeof(game).GetField("help", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(g));
		Key(KeyCode.R);
		Assert.Empty(Engine.scene);
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void PauseMenu() {
		Key(KeyCode.Escape);
		// With timeScale 0, Engine.Frame skips FixedUpdate and sets deltaTime to 0, so the
		// countdown stands still for 5 frames.
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(0, AudioListener.volume);
		float left = g.timeLeft;
		Level.Run(5);
		Assert.Equal(left, g.timeLeft);
		Click(400, 400);
		Click(800, 594);
		Assert.Equal(QualityLevel.Beautiful, QualitySettings.currentLevel);
		Click(400, 470);
		Assert.False(Application.isPlaying);
		Key(KeyCode.Escape);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, AudioListener.volume);
		Assert.True(g.timeLeft < left);
		Key(KeyCode.Escape);
		Click(400, 340);
		Assert.Equal("LevelMenu", Application.loadedLevelName);
		Load(false);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, AudioListener.volume);
	}

	[Fact]
	public void MainMenuButton() {
		// Outside a frame the load applies at once, emptying the scene and making scene 0 current.
		Application.LoadLevel(0);
		GameObject play = new GameObject("Play");
		Renderer look = play.AddComponent<Renderer>();
		b button = play.AddComponent<b>();
		Level.Run(1);
		button.OnMouseEnter();
		Assert.Equal(Color.red, look.material.color);
		button.OnMouseExit();
		Assert.Equal(Color.white, look.material.color);
		Key(KeyCode.Escape);
		Assert.False(Application.isPlaying);
		Application.isPlaying = true;
		button.isQuit = true;
		button.OnMouseUp();
		Assert.False(Application.isPlaying);
		button.isQuit = false;
		button.OnMouseUp();
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void WheelMeshOnTheGroundOrHanging() {
		WheelCollider wheel = car.frontLeft;
		Transform mesh = GameObject.Find("frontLeft mesh").transform;
		wheel.rpm = 100;
		wheel.steerAngle = 20;
		Level.Run(2);
		// The ground's top is at y 0, so the grounded mesh sits a radius, 0.4, above it.
		Assert.Equal(new Vector3(-1, 0.4f, 1.5f), mesh.position);
		// 100 rpm is 600 degrees a second, so one 0.02 s frame turns 12 degrees about x;
		// steerAngle 20 turns about y.
		Assert.Equal(Quaternion.Euler(100 * 6 * Level.Step, 20, 0), mesh.rotation);
		wheel.transform.position = new Vector3(-1, 5, 1.5f);
		Level.Run(1);
		// Raised to y 5, the mesh is expected at 4.8, hanging by suspensionDistance 0.2.
		Assert.Equal(new Vector3(-1, 4.8f, 1.5f), mesh.position);
	}

	[Fact]
	public void CrashTagsDifferForTruckAndTrailer() {
		Trailer trailer = Get<Trailer>("trailer");
		// None of these four contacts is expected to crash: the trailer may touch a crate, the
		// truck a garadge, and either the ground.
		trailer.OnCollisionEnter(With("crate"));
		car.OnCollisionEnter(With("garadge"));
		car.OnCollisionEnter(With("ground"));
		trailer.OnCollisionEnter(With("ground"));
		Assert.False(car.crashed);
		car.OnCollisionEnter(With("crate"));
		Assert.True(car.crashed);
		car.crashed = false;
		trailer.OnCollisionEnter(With("garadge"));
		Assert.True(car.crashed);
	}

	[Fact]
	public void OnlyOneFailureBannerShows() {
		g.timeLeft = 0;
		Level.Run(1);
		Get<Cargo>("cargo").OnCollisionEnter(With("ground"));
		Level.Run(1);
		Assert.Contains("outoftime", GUI.drawn);
		Assert.DoesNotContain("cargolost", GUI.drawn);
		car.OnCollisionEnter(With("wall"));
		Level.Run(1);
		Assert.Contains("crashed", GUI.drawn);
		Assert.DoesNotContain("outoftime", GUI.drawn);
	}

	[Fact]
	public void PendingRestartWinsAndLastSceneLoadsNothing() {
		PlayerPrefs.SetInt("SiradakiLevel", 0);
		// Crashed and parked in one run: the restart of scene 2 wins and SiradakiLevel stays 0.
		car.OnCollisionEnter(With("cone"));
		SensorsIntoSpots();
		LoadsAfterDelay(2);
		Assert.Equal(0, PlayerPrefs.GetInt("SiradakiLevel"));
		Load(false);
		// Scene 3 is the last of levelCount 4, so its clear loads nothing.
		Application.loadedLevel = 3;
		SensorsIntoSpots();
		Level.Run(60);
		Assert.Contains("clear", GUI.drawn);
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void NoHitchFartherThanPointThree() {
		GameObject guide = GameObject.FindGameObjectWithTag("guide");
		// The hook is at z −2.5, so the guide is 0.31 away, just over 0.3.
		guide.transform.position = new Vector3(0, 0.5f, -2.81f);
		Level.Touch("Connect Pad");
		Level.Run(30);
		Assert.False(guide.rigidbody.isKinematic);
		Assert.Null(guide.transform.parent);
		Assert.False(g.connected);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void ParkingNeedsEverySensorInsideAndUnderHalfKmh(bool garages) {
		Load(garages);
		SensorsIntoSpots();
		// 0.15 m/s is 0.54 km/h, over half a km/h; 0.13 m/s is 0.468 km/h, under it.
		car.rigidbody.velocity = new Vector3(0, 0, 0.15f);
		GameObject.FindGameObjectWithTag("trailer").rigidbody.velocity = new Vector3(0, 0, 0.15f);
		Level.Run(1);
		Assert.False(g.carParked);
		Assert.False(g.trailerParked);
		car.rigidbody.velocity = new Vector3(0, 0, 0.13f);
		GameObject.FindGameObjectWithTag("trailer").rigidbody.velocity = new Vector3(0, 0, 0.13f);
		Level.Run(1);
		Assert.True(g.carParked);
		Assert.True(g.trailerParked);
		// One sensor of each moved to the origin leaves its spot and unparks both.
		GameObject.FindGameObjectWithTag("carsensor").transform.position = Vector3.zero;
		GameObject.FindGameObjectWithTag("sensor").transform.position = Vector3.zero;
		Level.Run(1);
		Assert.False(g.carParked);
		Assert.False(g.trailerParked);
	}
}
