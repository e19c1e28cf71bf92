/*
 * Mouse-driven menu button: turns red while hovered, and on release quits or loads scene 1
 * depending on isQuit; holding Escape quits.
 */
using UnityEngine;

[System.Serializable]
public class b : MonoBehaviour
{
    public bool isQuit = false;
    public void OnMouseEnter()
    {
        renderer.material.color = Color.red;
    }
    public void OnMouseExit()
    {
        renderer.material.color = Color.white;
    }
    public void OnMouseUp()
    {
        if (isQuit)
            Application.Quit();
        else
           Application.LoadLevel(1);
    }
	
	public void Update(){
		if(Input.GetKey(KeyCode.Escape)){
			Application.Quit();
		}
	}
}
