/*
 * Fires onPressedButton on every frame between OnPress(true) and OnPress(false), while any handler
 * is attached.
 */
using UnityEngine;

public class PressedButton : MonoBehaviour 
{
	public delegate void OnPressedButton();
	public event OnPressedButton onPressedButton;
	
	private bool isPressed;
	
	void OnPress(bool pressed) 
	{
		isPressed = pressed;
	}
	
	// Update is called once per frame
	void Update() 
	{
		if(isPressed && onPressedButton != null) 
		{
			onPressedButton();
		}
	}
}
