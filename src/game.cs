/*
 * Runs one level: it counts timeLeft down, takes failure reports (crash, lost cargo, out of time)
 * and parking flags set by the parking scripts, then waits timerDelay seconds before restarting or
 * loading the next scene. Each outcome method stops the countdown and starts the delay, and when
 * the delay ends restartLevel is checked before nextLevel. OnGUI draws the time and parked-state
 * labels with the skin's named styles and swaps the connect pad texture according to the connected
 * flag.
 */
using UnityEngine;

[System.Serializable]
public class game : MonoBehaviour {

	bool restartLevel;
	bool nextLevel;
	
	bool setTimer;
	float timer;
	public float timerDelay;
	
	bool runTimer = true;
	
	public float timeLeft;
	int min;
	int sec;
	
	public GUISkin skin;
		
	bool outOfTime;
	bool crashed;
	bool cargoLost;
	
	GameObject trailerObject;
	
	GameObject carObject;
	
	[HideInInspector]
	public bool carParked;
	
	[HideInInspector]
	public bool trailerParked;
	
	Car carScript;
	
	bool isTrailer;
	
	[HideInInspector]
	public bool connected;
	
	bool help;
	
	public Texture2D connectedTex;
	public Texture2D disConnectedTex;
	public void Awake()
	{
		// Fetched in Awake so the reference exists before any Start, since the outcome methods
		// call into Car.
		carScript = GameObject.FindGameObjectWithTag("car").GetComponent<Car>();
	}
	
	public void Start()
	{
		GameObject trailer;
		trailer = GameObject.FindGameObjectWithTag("trailer");
		// A level counts as a trailer level only if a trailer-tagged object exists at start;
		// finishing it then needs both parked flags.
		if(trailer){
			isTrailer = true;
		}
	}
	
	public void Update()
	{
		// min and sec are taken before this frame's decrement, so the display trails by one frame.
		// Example: 125.7 s gives 2 and 5.
		min = (int)(timeLeft/60);
		sec = (int)(timeLeft%60);
		
		if(runTimer){
			if(timeLeft>0){
				timeLeft -= 1 * Time.deltaTime;
			}
			else{
				// OutOfTime runs only once here, because it clears runTimer.
				timeLeft = 0;
				OutOfTime();
			}
		}
		
		// Example: with timerDelay 3, the scene changes about three seconds after the outcome.
		if(setTimer){
			if(timer < timerDelay) timer += 1 * Time.deltaTime;
			else{
				timer = 0;
				if(restartLevel) RestartLevel();
				else if(nextLevel) LoadNewLevel();
			}
		}
		
		// NextLevel is called every frame while parked, setting the same flags again; if a failure
		// already set restartLevel, the delay still ends in a restart because that flag is checked
		// first.
		if(isTrailer){
			if(carParked&&trailerParked){
				NextLevel();
			}
		}
		else{
			if(carParked){
				NextLevel();
			}
		}
		
		if(Input.GetKeyDown(KeyCode.R)){
			RestartLevel();
		}
		
		if(Input.GetKeyUp(KeyCode.F1)){
			if(help){
				help = false;
			}
			else{
				help = true;
			}
		}
		
		
	}
	
	public void OutOfTime()
	{
		outOfTime = true;
		setTimer = true;
		restartLevel = true;
		runTimer = false;
		carScript.OutOfTime();
	}
	
	public void CargoLost()
	{
		cargoLost = true;
		setTimer = true;
		restartLevel = true;
		runTimer = false;
	}
	
	public void Crashed()
	{
		crashed = true;
		setTimer = true;
		restartLevel = true;
		runTimer = false;
	}
	
	public void NextLevel()
	{
		nextLevel = true;
		setTimer = true;
		runTimer = false;
		carScript.Clear();
	}
	
	public void RestartLevel(){
		Application.LoadLevel(Application.loadedLevel);
	}
	
	public void LoadNewLevel(){
		int lvlCount;
		int currentLvlIndex;
		
		lvlCount = Application.levelCount;
		currentLvlIndex = Application.loadedLevel;
		// lvlCount becomes the last build index, so finishing the last scene in build order loads
		// nothing.
		lvlCount--;
		
		if(currentLvlIndex<lvlCount){
			// Scene 1 is loaded rather than the next index, and the finished level's index is
			// stored under SiradakiLevel.
			Application.LoadLevel(1);
			PlayerPrefs.SetInt("SiradakiLevel", currentLvlIndex);
		}
	}
			
	//display the timer
	public void OnGUI(){
		GUI.skin = skin;
		
		string timeText;
		timeText = FormatTime();
		GUI.Label(new Rect(-300,0,200,30), timeText, "time");
		
		if(carParked){
			GUI.Label(new Rect(500,10,118.666664f,38.666668f), string.Empty, "cpark");
		}
		else{
			
			GUI.Label(new Rect(500,10,118.666664f,38.666668f), string.Empty, "cnpark");
		}
		
		if(isTrailer){
			if(connected){
				if(trailerParked){
					GUI.Label(new Rect(612,30,144.66667f,20), string.Empty, "tpark");
				}
				else{
					GUI.Label(new Rect(612,30,144.66667f,20), string.Empty, "tnpark");
				}
			}
			else{
				if(trailerParked){
					GUI.Label(new Rect(640,30,144.66667f,20), string.Empty, "tpark");
				}
				else{
					GUI.Label(new Rect(640,30,144.66667f,20), string.Empty, "tnpark");
				}
			}
		}
		
		// The pad is looked up by name on every GUI event to show whether the trailer is hitched.
		if(connected){
			GameObject.Find("Connect Pad").GetComponent<GUITexture>().texture = connectedTex;
		}
		else{
			GameObject.Find("Connect Pad").GetComponent<GUITexture>().texture = disConnectedTex;
		}
		
		// At most one failure banner is drawn, with crashed ahead of outOfTime ahead of cargoLost;
		// the clear banner can be drawn on top of it.
		if(crashed){
			GUI.Label(new Rect((Screen.width-438) /2 , (Screen.height-55) /20 , 438, 300), string.Empty, "crashed");
		}
		else if(outOfTime){
			GUI.Label(new Rect((Screen.width-438) /2 , (Screen.height-65) /20 , 624, 300), string.Empty, "outoftime");
		}
		else{
			if(cargoLost){
				GUI.Label(new Rect((Screen.width-438) /2 , (Screen.height-65) /20 , 576, 300), string.Empty, "cargolost");
			}
		}
		if(nextLevel){
			GUI.Label(new Rect((Screen.width-438) /2 , (Screen.height-95) /20 , 438, 300), string.Empty, "clear");
		}
	}
	
	/// <summary>
	/// Pads each part to two digits: min 2 and sec 5 give 02:05, while 100 or more minutes print
	/// all their digits.
	/// </summary>
	public string FormatTime(){
		string text;
		if(min < 10){
			text = "0"+min.ToString()+":";
		}
		else{
			text = min.ToString()+":";
		}
		
		if(sec < 10){
			text = text+"0"+sec.ToString();
		}
		else{
			text = text+sec.ToString();
		}
				
		return text;
	}
}
