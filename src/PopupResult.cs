/*
 * Result popup for a finished level: OnShow fills the message, buttons and stars for a win or a
 * loss, then slides the panel in after a two-second delay. Buttons are wired only when the
 * slide-in ends. Every button disables ads, unwires all four handlers and loads a scene; Next
 * first moves GameState to the following level or world.
 */
using UnityEngine;

public class PopupResult : MonoBehaviour 
{
	private UIButton btnHome;
	private UIButton btnReplay;
	private UIButton btnLevel;
	private UIButton btnNext;
	private UILabel lbResult;
	
	public GameObject goBtnHome;
	public GameObject goBtnNext;
	public GameObject goSequentStar;
	public GameObject goStar1;
	public GameObject goStar2;
	public GameObject goStar3;
	
	public float durationTween = 0.5f;
	public Vector3 showedPosition = Vector3.zero;
	public Vector3 firstPosition = new Vector3(0, 600, 0);
	private TweenPosition tweenPos;
	
	
	/// <summary>
	/// Shared level position and star count, found by name in Start.
	/// </summary>
	private GameState gameState;
	// Use this for initialization
	void Awake() 
	{
		btnHome = transform.FindChild("btnHome").GetComponent<UIButton>();
		btnReplay = transform.FindChild("btnReplay").GetComponent<UIButton>();
		btnNext = transform.FindChild("btnNext").GetComponent<UIButton>();
		btnLevel = transform.FindChild("btnLevel").GetComponent<UIButton>();
		lbResult = transform.FindChild("lbResult").GetComponent<UILabel>();
		
		// Hide Star
		goSequentStar.SetActive(false);
		goStar1.SetActive(false);
		goStar2.SetActive(false);
		goStar3.SetActive(false);
	}
	
	void Start() 
	{
		gameState = GameObject.Find("GameState").GetComponent<GameState>();
		gameObject.SetActive(false);
		
	}
	
	/// <summary>
	/// text is shown only on a loss; isEndLevel matters only on a win.
	/// </summary>
	public void OnShow(bool isWin, bool isEndLevel = false, string text = "") 
	{
		if(isWin) 
		{
			// On the last level, Home replaces Next, since there is no level to move to.
			if(isEndLevel) 
			{
				lbResult.text = "Congratulations! You passed final level of game. Thank for playing!!!";
				goBtnHome.SetActive(true);
				goBtnNext.SetActive(false);
			} 
			else 
			{
				// Indices are zero-based, so currentLevel 0 and currentThem 1 read as Level 1 in
				// World 2.
				lbResult.text = "Congratulations! You passed Level " + (gameState.currentLevel + 1).ToString() 
							+ " in World " + (gameState.currentThem + 1).ToString();
				goBtnHome.SetActive(false);
				goBtnNext.SetActive(true);
			}
			
			//Resolve rank start
			goSequentStar.SetActive(true);
			// A star count of 1 to 3 lights that many stars; any other value lights none but still
			// shows the star row.
			switch(gameState.star) 
			{
				case 1: 
					goStar1.SetActive(true);
					break;
				
				case 2: 
					goStar1.SetActive(true);
					goStar2.SetActive(true);
					break;
				
				case 3: 
					goStar1.SetActive(true);
					goStar2.SetActive(true);
					goStar3.SetActive(true);
					break;
				
				default: break;
					
			}
			
		} else {
			goBtnHome.SetActive(true);
			goBtnNext.SetActive(false);
			goSequentStar.SetActive(false);
			lbResult.text = text;
			
		}
		
		gameObject.SetActive(true);
		tweenPos = TweenPosition.Begin(gameObject, durationTween, showedPosition);
		tweenPos.from = firstPosition;
		tweenPos.delay = 2f;
		tweenPos.style = UITweener.Style.Once;
		tweenPos.steeperCurves = true;
		tweenPos.method = UITweener.Method.EaseOut;
		// One-shot, so OnShowComplete runs once for this tween.
		EventDelegate.Add(tweenPos.onFinished, new EventDelegate.Callback(OnShowComplete), true);
	}
	
	void OnShowComplete() 
	{
		EventDelegate.Add(btnHome.onClick, new EventDelegate.Callback(OnClickHome));
		EventDelegate.Add(btnReplay.onClick, new EventDelegate.Callback(OnClickReplay));
		EventDelegate.Add(btnNext.onClick, new EventDelegate.Callback(OnClickNext));
		EventDelegate.Add(btnLevel.onClick, new EventDelegate.Callback(OnClickLevel));
	}
	
	public void OnHide() 
	{
		tweenPos = TweenPosition.Begin(gameObject, durationTween, firstPosition);
		tweenPos.from = showedPosition;
		tweenPos.style = UITweener.Style.Once;
		tweenPos.steeperCurves = true;
		tweenPos.method = UITweener.Method.EaseOut;
		EventDelegate.Add(tweenPos.onFinished, new EventDelegate.Callback(OnHideComplete), true);
	}
	
	void OnHideComplete() 
	{
		gameObject.SetActive(false);
	}
	void OnClickHome() 
	{
		AdvertisementHandler.DisableAds();
		removeEvent();
		Application.LoadLevel("Home");

	}
	
	void OnClickLevel() 
	{
		AdvertisementHandler.DisableAds();
		removeEvent();
		Application.LoadLevel("LevelLoadingScene");

	}
	
	void OnClickNext() 
	{
		AdvertisementHandler.DisableAds();
		removeEvent();
		// Advances within the theme, else to level 0 of the next theme; for example, level index 4
		// of a 5-level theme moves to the next theme. On the last level of the last theme neither
		// changes, so the same level reloads.
		if(gameState.currentLevel < MapData.Theme[gameState.currentThem].level.Count - 1) 
		{
			gameState.currentLevel++;	
		} 
		else if(gameState.currentThem < MapData.Theme.Count - 1) 
		{
			gameState.currentThem++;
			gameState.currentLevel = 0;
		}
		
		Application.LoadLevel("GameLoadingScene");
		
	}
	
	void OnClickReplay() 
	{
		AdvertisementHandler.DisableAds();
		removeEvent();
		//reload game play
		Application.LoadLevel("GameLoadingScene");
	}
	
	void removeEvent() 
	{
		// A new delegate to the same method matches the one added in OnShowComplete, so removal
		// works.
		EventDelegate.Remove(btnHome.onClick, new EventDelegate.Callback(OnClickHome));
		EventDelegate.Remove(btnReplay.onClick, new EventDelegate.Callback(OnClickReplay));
		EventDelegate.Remove(btnNext.onClick, new EventDelegate.Callback(OnClickNext));
		EventDelegate.Remove(btnLevel.onClick, new EventDelegate.Callback(OnClickLevel));
	}
}
