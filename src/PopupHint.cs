/*
 * Pages through hints: OnShow shows the first and hooks btnOk, and each OK shows the next. After
 * the last hint, the popup unhooks, hides and calls onFunctionHideTraps on the ControlHandler of
 * the Character-tagged object.
 */
using UnityEngine;

public class PopupHint : MonoBehaviour 
{
	private UIButton btnOk;
	private UILabel lbHint;
	
	private string[] hints;
	private int currentHint;
	
	void Awake() 
	{
		btnOk = transform.FindChild("btnOk").GetComponent<UIButton>();
		lbHint = transform.FindChild("lbHint").GetComponent<UILabel>();
	}
	
	void Start() 
	{
		// Hidden on its first frame until OnShow.
		gameObject.SetActive(false);
	}
	
	public void OnShow(string[] arrHint) 
	{
		hints = arrHint;
		currentHint = 0;
		// An empty hint array throws here.
		lbHint.text = hints[currentHint];
		gameObject.SetActive(true);
		EventDelegate.Add(btnOk.onClick, new EventDelegate.Callback(OnClickOk));
	}
	
	void OnClickOk() 
	{
		currentHint++;
		if(currentHint < hints.Length) 
		{
			lbHint.text = hints[currentHint];
			return;
		}
		
		EventDelegate.Remove(btnOk.onClick, new EventDelegate.Callback(OnClickOk));
		gameObject.SetActive(false);
		GameObject.FindGameObjectWithTag("Character").GetComponent<ControlHandler>().onFunctionHideTraps();
	}
}
