/*
 * Pause menu that slides in from firstPosition and out again through NGUI position tweens. Its
 * buttons are wired only after the slide-in ends and unwired on the first click, which starts the
 * slide-out. When that finishes, justClickHome picks whether HubManager's home or resume handler
 * runs, and the menu deactivates.
 */
using UnityEngine;

public class PopupMenu : MonoBehaviour 
{
	private UIButton btnHome;
	private UIButton btnResume;
	
	public float durationTween = 0.5f;
	public Vector3 showedPosition = Vector3.zero;
	public Vector3 firstPosition = new Vector3(0, 500, 0);
	private TweenPosition tweenPos;
	
	private HUBManager hubManager;
	
	/// <summary>
	/// Read only in OnHideComplete, so setting it just after OnHide still lands before the hide
	/// tween ends.
	/// </summary>
	private bool justClickHome = false;
	// Use this for initialization
	void Awake() 
	{
		btnHome = transform.FindChild("btnHome").GetComponent<UIButton>();
		btnResume = transform.FindChild("btnResume").GetComponent<UIButton>();
	}
	
	void Start() 
	{
		hubManager = GameObject.Find("HubManager").transform.GetComponent<HUBManager>();
		// Starts hidden until OnShow; Start runs after Awake, so the buttons are cached first.
		gameObject.SetActive(false);
		
	}
	
	public void OnShow() 
	{
		gameObject.SetActive(true);
		tweenPos = TweenPosition.Begin(gameObject, durationTween, showedPosition);
		tweenPos.from = firstPosition;
		tweenPos.style = UITweener.Style.Once;
		tweenPos.steeperCurves = true;
		tweenPos.method = UITweener.Method.EaseOut;
		// Added as one-shot, so the callback fires once for this tween.
		EventDelegate.Add(tweenPos.onFinished, new EventDelegate.Callback(OnShowComplete), true);
		
	}
	
	void OnShowComplete() 
	{
		EventDelegate.Add(btnHome.onClick, new EventDelegate.Callback(OnClickHome));
		EventDelegate.Add(btnResume.onClick, new EventDelegate.Callback(OnClickResume));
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
		if(justClickHome) {
			hubManager.OnClickHome();	
		} else {
			hubManager.OnClickResume();
		}
		
		gameObject.SetActive(false);
	}
	void OnClickHome() 
	{
		// Unhooks both buttons so further clicks cannot start another hide tween.
		EventDelegate.Remove(btnHome.onClick, new EventDelegate.Callback(OnClickHome));
		EventDelegate.Remove(btnResume.onClick, new EventDelegate.Callback(OnClickResume));
		OnHide();
		justClickHome = true;

	}
	
	void OnClickResume() 
	{
		EventDelegate.Remove(btnHome.onClick, new EventDelegate.Callback(OnClickHome));
		EventDelegate.Remove(btnResume.onClick, new EventDelegate.Callback(OnClickResume));
		OnHide();
		justClickHome = false;

	}
}
