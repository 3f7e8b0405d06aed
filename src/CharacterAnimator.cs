/*
 * Cycles random idle triggers on the "Hero_Model" Animator until OnAnimationDead stops the loop
 * and fires "Dead" there and on this object's Animator.
 */
using System.Collections;
using UnityEngine;
using System;

public class CharacterAnimator : MonoBehaviour 
{
	public string[] animationNames;
	public float durationIdle = 10;
	
	private Animator aniModel;
	private Animator aniStatue;
	
	void Awake()
	{
		aniModel = GameObject.Find("Hero_Model").GetComponent<Animator>();
		aniStatue = transform.GetComponent<Animator>();
	}
	
	void Start () 
	{
		StartCoroutine("onAnimationIdle");
	}
	
	IEnumerator onAnimationIdle()
	{
		
		int idx = UnityEngine.Random.Range(0, animationNames.Length);
		aniModel.SetTrigger(animationNames[idx]);
		// Waits three seconds beyond durationIdle, so the default 10 gives 13 s between triggers.
		yield return new WaitForSeconds(durationIdle + 3);
		
		StartCoroutine("onAnimationIdle");
	}
	
	public void OnAnimationDead()
	{
		aniModel.SetTrigger("Dead");
		StopAllCoroutines();
		
		aniStatue.SetTrigger("Dead");
	}
}
