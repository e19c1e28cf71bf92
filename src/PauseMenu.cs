/*
 * Toggles a pause state with the Escape key, freezing game time and muting audio. While paused it
 * draws an immediate-mode menu with buttons that load the main or level menu scene, show a list of
 * quality levels, or quit. Start restores time scale and volume because a scene can be loaded from
 * this menu while still paused, and timeScale carries across scene loads.
 */
using UnityEngine;

[System.Serializable]
public class PauseMenu : MonoBehaviour{
	
	public string mainMenuSceneName;
	public string levelMenuSceneName;
	public Font pauseMenuFont;
	public int fontSize = 40;
	
	bool pauseEnabled;
	
	bool showGraphicsDropDown;
	
	//keeping it at the beginning of the game
	public void Start(){
		pauseEnabled = false;
		Time.timeScale = 1;
		AudioListener.volume = 1;
	}
	
	//listen for a key press, determine whether the pause has been enabled or disables and do the right thing and reset everything
	public void Update(){
		// With timeScale at 0, physics steps stop and Time.deltaTime is 0, so the level timer and
		// the driving freeze while paused.
		if(Input.GetKeyDown("escape")){
			if (pauseEnabled) {
				pauseEnabled=false;
				Time.timeScale=1;
				AudioListener.volume=1;
			}
			else if (!pauseEnabled){
				pauseEnabled = true;
				AudioListener.volume = 0;
				Time.timeScale=0;
			}
		}
	}
	
	//gui button
	public void OnGUI(){
		//make use of the assigned custom font
		GUI.skin.box.font = pauseMenuFont;
		GUI.skin.button.font = pauseMenuFont;
		GUI.skin.button.fontSize = fontSize;
		
		if (pauseEnabled){
		GUI.Box(new Rect(Screen.width/2-200,Screen.height/2-120,450,60), "Pause Menu");
		
		
		// Buttons stack in rows from 120 pixels above screen center: Main Menu, Level Menu, Change
		// Graphics, then Quit at +60, which overlaps the graphics row's lower half by 0 pixels
		// since that row ends at +60.
		if(GUI.Button(new Rect(Screen.width/2-200,Screen.height/2-120,450,60),"Main Menu"))
			Application.LoadLevel(mainMenuSceneName);
		
		if(GUI.Button(new Rect(Screen.width/2-200,Screen.height/2-60,450,60),"Level Menu"))
			Application.LoadLevel(levelMenuSceneName);
		
		// Each click flips the dropdown, which draws six quality buttons in a column to the right
		// of the menu.
		if(GUI.Button(new Rect(Screen.width/2-200,Screen.height/2,450,60),"Change Graphics Quality")){
			if(!showGraphicsDropDown){
				showGraphicsDropDown = true;
			}
			else{
				showGraphicsDropDown = false;
			}
		}
		
		//levels
		if(showGraphicsDropDown){
			
			if(GUI.Button(new Rect(Screen.width/2+150,Screen.height/2,450,50),"Fastest"))
			QualitySettings.currentLevel=QualityLevel.Fastest;
			
			if(GUI.Button(new Rect(Screen.width/2+150,Screen.height/2+50,450,50),"Fast"))
			QualitySettings.currentLevel=QualityLevel.Fast;
			
			if(GUI.Button(new Rect(Screen.width/2+150,Screen.height/2+100,450,50),"Simple"))
			QualitySettings.currentLevel=QualityLevel.Simple;
			
			if(GUI.Button(new Rect(Screen.width/2+150,Screen.height/2+150,450,50),"Good"))
			QualitySettings.currentLevel=QualityLevel.Good;
			
			if(GUI.Button(new Rect(Screen.width/2+150,Screen.height/2+200,450,50),"Beautiful"))
			QualitySettings.currentLevel=QualityLevel.Beautiful;
			
			if(GUI.Button(new Rect(Screen.width/2+150,Screen.height/2+250,450,50),"Fantastic"))
			QualitySettings.currentLevel=QualityLevel.Fantastic;
			
			// Escape closes the dropdown, but the same press also unpauses in Update, so the whole
			// menu disappears too.
			if(Input.GetKeyDown("escape")){
				showGraphicsDropDown = false;
			}
		
		}
		
		// Application.Quit has no effect when running in the editor.
		if(GUI.Button(new Rect(Screen.width/2-200,Screen.height/2+60,450,50),"Quit Game"))
			Application.Quit();
		}
	}
}
