/*
 * One level button: OnInitSubLevel shows the level number, lock and stars, and a click on an
 * unlocked level records the world and level in GameState and loads the game scene; Awake's child
 * lookups must run before OnInitSubLevel.
 */
using UnityEngine;

public class ItemSubLevelScript : MonoBehaviour 
{
	private int theme;
	private int level;
	private string status;
	
	private UILabel lbLevel;
	private GameObject goLock;
	
	void Awake() 
	{
		lbLevel = transform.FindChild("lbLevel").GetComponent<UILabel>();
		goLock = transform.FindChild("spLock").gameObject;
	}
	
	// args: theme, level, status (-1 locked, 0 open, 1 passed), star
	public void OnInitSubLevel(object[] args) 
	{
		theme = (int)args[0];
		level = (int)args[1];
		status = (string)args[2];
		int star = int.Parse((string)args[3]);
		
		lbLevel.text = (level + 1).ToString();
		goLock.SetActive(status == "-1");
		for(int i = 1; i <= 3; i++) 
		{
			// A star value of 2 shows spStar1 and spStar2 and hides spStar3.
			transform.FindChild("spStar" + i).gameObject.SetActive(i <= star);
		}
	}
	
	void OnClick() 
	{
		if(status == "-1") 
		{
			return;
		}
		
		GameState gameState = GameObject.Find("GameState").GetComponent<GameState>();
		gameState.currentThem = theme;
		gameState.currentLevel = level;
		Application.LoadLevel("GameLoadingScene");
	}
}
