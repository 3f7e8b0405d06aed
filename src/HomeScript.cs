using UnityEngine;

public class HomeScript : MonoBehaviour 
{
	public void OnClickStart() 
	{
		Application.LoadLevel("LevelLoadingScene");
	}
	
	// Update is called once per frame
	void Update () 
	{
	    if(Input.GetKeyDown(KeyCode.Escape)) 
		{
			print("quit game");
			Application.Quit();	
		}
	}
}
