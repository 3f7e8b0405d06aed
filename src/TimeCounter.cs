/*
 * Counts down from a start time set by InitCount, showing the whole seconds left in a label each
 * frame; when time runs out it stops and sends the named callback to its own GameObject.
 */
using UnityEngine;

public class TimeCounter : MonoBehaviour 
{
	int countDownSeconds;
	int roundedRestSeconds;
	float startTime;
	float restSeconds;
	float displaySeconds;
	float displayMinutes;
	float timeLeft;
	
	string timeText;
	string functionCallback;
	
	bool isCounting;
	
	private UILabel lbTime;
	
	public void InitCount(int countDownSecond, ref UILabel lb, string funcCallback) 
	{
		lbTime = lb;
		startTime = Time.time;
		countDownSeconds = countDownSecond;
		isCounting = true;
		functionCallback = funcCallback;
	}
	
	void Update() 
	{
		if(isCounting)
		{
			timeLeft = Time.time - startTime;
			restSeconds = countDownSeconds - timeLeft;
			// Rounds up: 10 seconds with 2.4 elapsed gives 7.6, shown as 8, so the callback fires
			// only once the full time has passed.
			roundedRestSeconds = Mathf.CeilToInt(restSeconds);
			displaySeconds = roundedRestSeconds % 60;
			
			timeText = display2Digital(displaySeconds);
			
			if(roundedRestSeconds <= 0) 
			{
				isCounting = false;
				this.gameObject.SendMessage(functionCallback, SendMessageOptions.DontRequireReceiver);
			} else {
				lbTime.text = timeText;
			}
			
		}
		
	}
	
	string display2Digital(float num) 
	{
		return num.ToString();
	}
	
	public string GetStringTime 
	{
		get {
			return timeText;
		}
	}
}
