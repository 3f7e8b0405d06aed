/*
 * Enemy that dies when clicked while the character has arrows and can move: it calls OnShotEnemy,
 * spawns the hit effect and triggers "Dead" a second later. OnAnimationDeadComplete destroys it,
 * and OnDestroy then calls OnShotEnemyComplete.
 */
using System.Collections;
using UnityEngine;

public class EnemyScript : MonoBehaviour 
{
	public GameObject goEffectHit;
	
	public AudioClip soundHit;
	
	private Animator aniEnemy;
	private CharacterControl characterControl;
	
	private bool isDead = false;
	
	void Awake()
	{
		aniEnemy = transform.GetComponent<Animator>();
		
	}
	
	void Start()
	{
		characterControl = GameObject.FindGameObjectWithTag("Character").GetComponent<CharacterControl>();
	}
	
	void OnDestroy()
	{
		characterControl.OnShotEnemyComplete();
	}
	
	void OnMouseDown(){
		if ( characterControl.arrows > 0 && !isDead && characterControl.CanMove) {
			// Set first so repeated clicks during the delay cannot shoot again.
			isDead = true;
			characterControl.OnShotEnemy();
			Instantiate(goEffectHit, transform.position, Quaternion.identity);
			StartCoroutine("onDeadAnimation");
			audio.PlayOneShot(soundHit);
		}
	}
	
	private IEnumerator onDeadAnimation()
	{
		yield return new WaitForSeconds(1);
		aniEnemy.SetTrigger("Dead");
	}
	
	public void OnAnimationDeadComplete()
	{
		Destroy(this.gameObject);
	}
	
	public void OnAttack()
	{
		aniEnemy.SetTrigger("Attack");
	}
}
