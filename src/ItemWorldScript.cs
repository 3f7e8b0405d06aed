/*
 * Swaps the child Sprite's image by name, after Awake has found that sprite.
 */
using UnityEngine;

public class ItemWorldScript : MonoBehaviour 
{
	private UISprite spBg;
	
	void Awake() 
	{
		spBg = transform.FindChild("Sprite").GetComponent<UISprite>(); 
	}

	public void OnInitBackground(string spriteName) 
	{
		spBg.spriteName = spriteName;
	}
}
