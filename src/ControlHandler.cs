/*
 * Wires the on-screen d-pad and camera buttons to CharacterControl and the camera rig, and runs
 * the level intro. Start hides the HUD controls, and after 0.5 s the camera cover fades out. On
 * level 0 of themes 0 and 1 a hint popup is shown; otherwise the trap reveal runs. The reveal
 * waits durationShowTrap, tells every "Trap"-tagged object to hide its symbol, waits
 * durationHideTrap, then shows the HUD and lets the character move. isRotating blocks a second
 * camera reset while one is tweening.
 */
using System.Collections;
using UnityEngine;

public class ControlHandler : MonoBehaviour 
{
	public float speedRotateCamera = 10;
	public float durationIntro = 8;
	public float durationFadeCamera = 1.5f;
	
	/// <summary>
	/// Overwritten in onFunctionHideTraps from the theme's column count, so the Inspector value is
	/// not used once the reveal starts.
	/// </summary>
	public float durationShowTrap = 6;
	public float durationHideTrap = 2;
	
	private GameObject goDpad;
	private GameObject goCameraControl;
	private GameObject goCameraHolder;
	private GameObject goCameraCover;
	private GameObject goButtonPause;
	private GameObject goHubArrow;
	
	private UIButton btnDpadUp;
	private UIButton btnDpadDown;
	private UIButton btnDpadLeft;
	private UIButton btnDpadRight;
	
	private PressedButton btnCameraRotateLeft;
	private PressedButton btnCameraRotateRight;
	private UIButton btnCameraReset;
	
	private CharacterControl characterControl;
	
	private bool isRotating;
	
	private GameState gameState;
	private HUBManager hubManager;
	
	private string[] hint1 = {"Go and get the Treasure", "Do not step on the cell has skull symbol"};
	private string[] hint2 = {"Only an arrow can kill the Bears", "Get the arrow and touch on the bears to kill them"};
	
	void Awake()
	{
		// Init Game Objects
		goDpad = GameObject.Find("spDpadPad");
		goButtonPause = GameObject.Find("btnPause");
		goCameraControl = GameObject.Find("CameraControl");
		goCameraHolder = GameObject.Find("CameraAxis");
		// The cover starts active so the scene is hidden until the fade in onFadeOutCameraCover.
		goCameraCover = goCameraHolder.transform.FindChild("MainCamera").transform.FindChild("CameraCover").gameObject;
		goCameraCover.SetActive(true);
		
		goHubArrow = GameObject.Find("HubArrow");
		
		// Init Buttons
		btnDpadUp = goDpad.transform.FindChild("btnDpadUp").GetComponent<UIButton>();	
		btnDpadDown = goDpad.transform.FindChild("btnDpadDown").GetComponent<UIButton>();	
		btnDpadLeft = goDpad.transform.FindChild("btnDpadLeft").GetComponent<UIButton>();	
		btnDpadRight = goDpad.transform.FindChild("btnDpadRight").GetComponent<UIButton>();	
		
		btnCameraRotateLeft = goCameraControl.transform.FindChild("btnCameraRotateLeft").GetComponent<PressedButton>();	
		btnCameraRotateRight = goCameraControl.transform.FindChild("btnCameraRotateRight").GetComponent<PressedButton>();	
		btnCameraReset = goCameraControl.transform.FindChild("btnCameraReset").GetComponent<UIButton>();
		
		
		characterControl = transform.GetComponent<CharacterControl>();
		
		// Setup Event
		EventDelegate.Add(btnDpadUp.onClick, onClickDpadUp);
		EventDelegate.Add(btnDpadDown.onClick, onClickDpadDown);
		EventDelegate.Add(btnDpadLeft.onClick, onClickDpadLeft);
		EventDelegate.Add(btnDpadRight.onClick, onClickDpadRight);
		EventDelegate.Add(btnCameraReset.onClick, onClickCameraReset);
		
		btnCameraRotateLeft.onPressedButton += onClickCameraLeft;
		btnCameraRotateRight.onPressedButton += onClickCameraRight;
		
		gameState = GameObject.Find("GameState").GetComponent<GameState>();
		hubManager = GameObject.Find("HubManager").GetComponent<HUBManager>();
	}
	
	// Use this for initialization
	void Start () 
	{
		StartCoroutine(onInitGame());
		
		// Moves the camera holder's yaw onto the d-pad's z axis; a pure yaw quaternion (0, sin
		// θ/2, 0, cos θ/2) becomes (0, 0, sin θ/2, cos θ/2), the same angle about z. rotateCamera
		// repeats this.
		Quaternion quater = goCameraHolder.transform.rotation;
		quater.z = quater.y;
		quater.y = 0;
		goDpad.transform.rotation = quater;
		
		goDpad.SetActive(false);
		goCameraControl.SetActive(false);
		goButtonPause.SetActive(false);
		goHubArrow.SetActive(false);
	}
	
	private IEnumerator onInitGame()
	{
		yield return new WaitForSeconds(0.5f);
		onFadeOutCameraCover();
	}
	
	void OnDestroy () 
	{
		EventDelegate.Remove(btnDpadUp.onClick, onClickDpadUp);
		EventDelegate.Remove(btnDpadDown.onClick, onClickDpadDown);
		EventDelegate.Remove(btnDpadLeft.onClick, onClickDpadLeft);
		EventDelegate.Remove(btnDpadRight.onClick, onClickDpadRight);
		EventDelegate.Remove(btnCameraReset.onClick, onClickCameraReset);
		
		btnCameraRotateLeft.onPressedButton -= onClickCameraLeft;
		btnCameraRotateRight.onPressedButton -= onClickCameraRight;
	}
	
	public void onFadeOutCameraCover()
	{
		Hashtable ht = new Hashtable();
		ht.Add("a", 0.0f);
		ht.Add("time", durationFadeCamera);
		ht.Add("oncomplete", "OnFadeOutCameraCoverComplete");
		ht.Add("onCompleteTarget", this.gameObject);
		ht.Add("easetype", iTween.EaseType.easeInOutSine);
		iTween.FadeTo(goCameraCover, ht);
	}
	
	private void OnFadeOutCameraCoverComplete()
	{
		Destroy(goCameraCover);
		// On these hint levels onFunctionHideTraps is not called from here, so the controls stay
		// hidden until it is called elsewhere.
		if ( gameState.currentThem == 0 && gameState.currentLevel == 0 ) {
			hubManager.OnShowPopupHint(hint1);
		}
		else if ( gameState.currentThem == 1 && gameState.currentLevel == 0 ) {
			hubManager.OnShowPopupHint(hint2);
		}
		else {
			onFunctionHideTraps();
		}
	}
	
	public void onFunctionHideTraps()
	{
		// Reveal time is the theme's column count minus one, e.g. 5 columns gives a 4 s reveal and
		// a countdown from 4.
		durationShowTrap = MapData.Theme[gameState.currentThem].colum - 1;
		hubManager.OnShowCountDown((int)durationShowTrap);
		StartCoroutine("onHideTraps");
	}
	
	private void onClickCameraReset() 
	{
		// Ignores reset presses until OnResetComplete clears the flag after the 1.5 s tween.
		if ( !isRotating ) {
			isRotating = true;
			Hashtable ht = new Hashtable();
			// Camera and d-pad tween together to 315 degrees over the same 1.5 s, the camera about
			// y and the pad about z, keeping them aligned.
			ht.Add("y", 315f);
			ht.Add("time", 1.5f);
			ht.Add("oncomplete", "OnResetComplete");
			ht.Add("onCompleteTarget", this.gameObject);
			ht.Add("easetype", iTween.EaseType.easeInOutQuad);
			iTween.RotateTo(goCameraHolder, ht);
			
			ht = new Hashtable();
			ht.Add("z", 315f);
			ht.Add("time", 1.5f);
			ht.Add("easetype", iTween.EaseType.easeInOutQuad);
			iTween.RotateTo(goDpad, ht);
		}
	}
	
	private void OnResetComplete()
	{
		isRotating = false;
	}
	
	private void onClickCameraLeft()
	{
		rotateCamera(1);
	}
	
	private void onClickCameraRight()
	{
		rotateCamera(-1);
	}
	
	private void rotateCamera(float nav)
	{
		// Each onPressedButton event turns nav times (1 + speedRotateCamera * deltaTime) degrees;
		// at speed 10 and 0.02 s that is 1.2 degrees.
		goCameraHolder.transform.Rotate(0, nav * (1 + speedRotateCamera * Time.deltaTime), 0);
		
		Quaternion rotation = goCameraHolder.transform.rotation;
		rotation.z = rotation.y;
		rotation.y = 0;
		
		goDpad.transform.rotation = rotation;
	}
	
	private void onClickDpadUp() 
	{
		characterControl.OnMoveUp();
	}
	
	private void onClickDpadDown() 
	{
		characterControl.OnMoveDown();
	}
	
	private void onClickDpadLeft() 
	{
		characterControl.OnMoveLeft();
	}
	
	private void onClickDpadRight() 
	{
		characterControl.OnMoveRight();
	}
	
	private IEnumerator onHideTraps()
	{
		yield return new WaitForSeconds(durationShowTrap);
		// Traps are looked up by tag at reveal time, so every object tagged "Trap" at that moment
		// gets durationHideTrap through OnHideSymble.
		GameObject[] traps = GameObject.FindGameObjectsWithTag("Trap");
		foreach(GameObject go in traps)
		{
			go.SendMessage("OnHideSymble", durationHideTrap);	
		}
		
		StartCoroutine("onHideTrapComplete");
	}
	
	private IEnumerator onHideTrapComplete()
	{
		yield return new WaitForSeconds(durationHideTrap);
		
		goDpad.SetActive(true);
		goCameraControl.SetActive(true);
		goButtonPause.SetActive(true);
		// The arrow HUD is only shown from theme 1 onward.
		if ( gameState.currentThem >= 1) {
			goHubArrow.SetActive(true);
		}
		
		characterControl.CanMove = true;
	}
	
	public void OnShowHub(bool isShow)
	{
		// Unlike onHideTrapComplete, this toggles the arrow HUD regardless of theme and leaves the
		// pause button unchanged.
		goDpad.SetActive( isShow );
		goCameraControl.SetActive( isShow );
		goHubArrow.SetActive( isShow );
	}
}
