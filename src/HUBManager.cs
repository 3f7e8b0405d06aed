/*
 * Runs the in-game HUD: status and arrow labels, pause and resume, the result popup and a start
 * countdown. Pausing sets Time.timeScale to 0 and hides the d-pad, camera control, pause button
 * and hub arrow. Resume and Home set the scale back to 1. Showing the result hides the same
 * controls and turns ads on.
 */
using System.Collections;
using UnityEngine;

public class HUBManager : MonoBehaviour 
{
	public GameObject goBtnPause;
	public UILabel lbArrow;
	public UILabel lbStatus;
	public UILabel lbCountDown;
	
	public PopupMenu popupMenu;
	public PopupResult popupResult;
	public PopupHint popupHint;
	public TimeCounter timeCounter;
	
	public GameObject goDpad;
	public GameObject goCameraControl;
	public GameObject goHubArrow;
	
	private UIButton btnPause;
	
	private GameState gameState;
	
	void Awake()
	{
		gameState = GameObject.Find("GameState").GetComponent<GameState>();
		
		btnPause = goBtnPause.GetComponent<UIButton>();
		// These scene lookups replace whatever was assigned to goDpad and goCameraControl in the
		// inspector.
		goDpad = GameObject.Find("spDpadPad");
		goCameraControl = GameObject.Find("CameraControl");
		
		lbCountDown.text = string.Empty;
	}
	
	// Use this for initialization
	void Start () 
	{
		EventDelegate.Add(btnPause.onClick, onClickPause);
		// Indices are zero-based, so currentThem 0 and currentLevel 2 show "World 1 - Level 3".
		lbStatus.text = "World " + (gameState.currentThem + 1) + " - Level " +  (gameState.currentLevel + 1);
	}
	
	void OnDestroy()
	{
		// Unregisters the same delegate added in Start so the button no longer points at this
		// object.
		EventDelegate.Remove(btnPause.onClick, onClickPause);
	}
	
	public void OnShowPopupResult(bool isWin, bool isEndLevel = false, string text = "")
	{
		popupResult.OnShow(isWin, isEndLevel, text);
		goDpad.SetActive(false);
		goBtnPause.SetActive(false);
		goCameraControl.SetActive(false);
		goHubArrow.SetActive(false);
		
		AdvertisementHandler.EnableAds();
		AdvertisementHandler.ShowAds();
	}
	
	public void OnShowPopupHint(string[] arrHint)
	{
		popupHint.OnShow(arrHint);
	}
	
	private void onClickPause()
	{
		Time.timeScale = 0;
		goBtnPause.SetActive(false);
		goDpad.SetActive(false);
		goCameraControl.SetActive(false);
		goHubArrow.SetActive(false);
		popupMenu.OnShow();
		
		AdvertisementHandler.EnableAds();
		AdvertisementHandler.ShowAds();
	}
	
	public void OnClickHome()
	{
		// timeScale is global and survives the scene load, so it is reset to 1 before leaving the
		// paused game.
		Time.timeScale = 1;
		Application.LoadLevel("LevelLoadingScene");
		AdvertisementHandler.DisableAds();
	}
	
	public void OnClickResume()
	{
		Time.timeScale = 1;
		goBtnPause.SetActive(true);
		goDpad.SetActive(true);
		goCameraControl.SetActive(true);
		// The hub arrow is restored only for the second world onward; in world 0 it stays hidden.
		if ( gameState.currentThem >= 1) {
			goHubArrow.SetActive(true);
		}
		
		AdvertisementHandler.HideAds();
	}
	
	public void OnShowCountDown(int second)
	{
		lbCountDown.text = "Ready";
		StartCoroutine(onStartCount(second));
	}
	
	/// <summary>
	/// Shows "Ready" for one second, then hands the label by ref to the TimeCounter along with the
	/// name of the method that clears it.
	/// </summary>
	private IEnumerator onStartCount(int second)
	{
		yield return new WaitForSeconds(1);
		timeCounter.InitCount(second, ref lbCountDown, "OnCountDownComplete");
		
	}
	
	public void OnCountDownComplete()
	{
		lbCountDown.text = string.Empty;
	}
}
