/*
 * Sets up a level scene: if a "GameState" object exists it is kept across scene loads, the star
 * count is reset and MapMaker builds the board for the current theme and level under
 * "BoardHolder". The main camera's orthographic size is then fitted to the theme's column count.
 * FadeOutMusicBg fades the music to silence, then plays the win or lose clip.
 */
using System.Collections;
using UnityEngine;

public class InitializeGame : MonoBehaviour 
{
	public Camera mainCamera;
	
	public AudioClip soundWin;
	public AudioClip soundLose;
	
	private GameState gameState;
	private MapMaker mapMaker;
	private GameObject goGameState;
	private GameObject goBoardHolder;
	
	void Awake()
	{
		goGameState = GameObject.Find("GameState");
		
		if ( goGameState ) {
			goBoardHolder = GameObject.Find("BoardHolder");
			
			gameState = goGameState.GetComponent<GameState>();
			mapMaker = goGameState.GetComponent<MapMaker>();
			
			GameObject.DontDestroyOnLoad(goGameState);
			
			InitGame();
		}
		
		if ( !mainCamera) {
			mainCamera = Camera.main;
		}
		
		// Size grows 0.5 per column from 2.8 at 4 columns; 10 columns and any other count use 5.8.
		switch(MapData.Theme[gameState.currentThem].colum){
			case 4:
				mainCamera.orthographicSize = 2.8f;
				break;
			
			case 5:
				mainCamera.orthographicSize = 3.3f;
				break;
				
			case 6:
				mainCamera.orthographicSize = 3.8f;
				break;
			
			case 7:
				mainCamera.orthographicSize = 4.3f;
				break;
				
			case 8:
				mainCamera.orthographicSize = 4.8f;
				break;
				
			case 9:
				mainCamera.orthographicSize = 5.3f;
				break;
			
			case 10:
				mainCamera.orthographicSize = 5.8f;
				break;
			
			default :
				mainCamera.orthographicSize = 5.8f;
				break;
		}
	}
	
	private void InitGame()
	{
		gameState.star = 0;
		mapMaker.GenerateBoard(gameState.currentThem, gameState.currentLevel, goBoardHolder);
	}
	
	public void FadeOutMusicBg(bool isWin = true)
	{
		Hashtable ht = new Hashtable();
		ht.Add("volume", 0f);
		ht.Add("time", 1f);
		ht.Add("audiosource", audio);
		ht.Add("oncomplete", "OnFadeComplete");
		ht.Add("oncompleteparams", isWin);
		iTween.AudioTo(this.gameObject, ht);
	}
	
	private void OnFadeComplete(object obj){
		bool isWin = (bool)obj;
		audio.clip = null;
		// Volume is restored after the fade so the result clip is audible.
		audio.volume = 1;
		audio.PlayOneShot(isWin ? soundWin : soundLose);
	}
}
