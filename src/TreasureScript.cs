/*
 * Chest reward: OnHitTreasure fades the music and plays the win animation; OnCollectedChest
 * removes the chest, marks the level done, unlocks the next one, keeps the best star count, saves
 * and shows the win popup.
 */
using UnityEngine;

public class TreasureScript : MonoBehaviour 
{
	private Animator aniChest;
	// Use this for initialization
	void Awake() 
	{
	   aniChest = transform.GetComponent<Animator>();
	}
	
	public void OnHitTreasure() 
	{
		InitializeGame initData = GameObject.Find("GameLevel").GetComponent<InitializeGame>();
		initData.FadeOutMusicBg(true);
		aniChest.SetTrigger("Win");
	}
	
	public void OnCollectedChest() 
	{
		bool isEndLevel = false;
		// Destroy takes effect at frame end, so the rest of this method still runs.
		Destroy ( this.gameObject.transform.parent.gameObject);
		GameState gameState = GameObject.Find("GameState").GetComponent<GameState>();
		
		//update current level
		MapData.Theme[gameState.currentThem].level[gameState.currentLevel].status = "1";
		
		//unlock next level
		if(gameState.currentLevel < MapData.Theme[gameState.currentThem].level.Count - 1) {
			// Only a "-1" status is raised to "0"; past the theme's last level the next theme's
			// first level unlocks, and past the last theme isEndLevel is set.
			if(MapData.Theme[gameState.currentThem].level[gameState.currentLevel + 1].status == "-1") {
				MapData.Theme[gameState.currentThem].level[gameState.currentLevel + 1].status = "0";
			}
		} else if(gameState.currentThem < MapData.Theme.Count - 1)  {
			if(MapData.Theme[gameState.currentThem + 1].level[0].status == "-1") {
				MapData.Theme[gameState.currentThem + 1].level[0].status = "0";
			}
		} else {
			isEndLevel = true;
		}
		
		//update star
		gameState.star++;
		
		// The stored star is text: a new count of 2 over a stored "1" writes "2", while lower
		// counts leave it unchanged.
		int currentStar = int.Parse(MapData.Theme[gameState.currentThem].level[gameState.currentLevel].star);
		if(gameState.star > currentStar) {
			MapData.Theme[gameState.currentThem].level[gameState.currentLevel].star = gameState.star.ToString();
		}
		ParseXML.saveXMLLock();
		ParseXML.saveXMLStar();
		
		GameObject goHubManager = GameObject.Find("HubManager");
		goHubManager.GetComponent<HUBManager>().OnShowPopupResult(true, isEndLevel, string.Empty);
	}
}
