/*
 * Trap visuals: OnHideSymble shows the symbol and fades its alpha to zero over the given time,
 * while OnShowEffect spawns the effect prefab at the trap and plays the sound.
 */
using UnityEngine;
using System.Collections;

public class TrapScript : MonoBehaviour 
{
	public GameObject goSymbolPrefab;
	public GameObject goEffectPrefab;
	public AudioClip soundEffect;
	// Use this for initialization
	void Awake () 
	{
	
	}
	
	public void OnHideSymble(float duration) 
	{
		//fade item
		
		goSymbolPrefab.SetActive(true);
		Hashtable config = new Hashtable();
		config.Add("a", 0f);
		config.Add("time", duration);
		config.Add("easetype", iTween.EaseType.linear);
		
		iTween.FadeTo(goSymbolPrefab, config);
		
	}
	
	public void OnShowEffect() 
	{
		//Create Smoke
		GameObject goClone = Instantiate(goEffectPrefab, transform.position, Quaternion.identity) as GameObject;
		goClone.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
		
		// Uses the AudioSource on this GameObject.
		audio.PlayOneShot(soundEffect);
	}

	void onHideSymbleComplete () 
	{
	}
}
