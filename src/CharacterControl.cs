/*
 * Moves a character one grid cell at a time on the X/Z plane from arrow-key input or the public
 * OnMove* calls. A move first turns the statue child with iTween when the facing changes, then
 * tweens the position, and OnMoveComplete re-probes walls and checks what the character landed on.
 * Linecasts to child marker transforms find the open sides, which drive the on-screen arrows and
 * the per-side hit flags. Landing on tagged content leads to treasure, item pickup or death
 * handling. The isMoving and canMove flags gate all input, and other scripts toggle canMove
 * through CanMove and the shot callbacks.
 */
using System;
using System.Collections;
using UnityEngine;


public class CharacterControl : MonoBehaviour
{
	// DEFINE - Cardinal Points
	public const float UP_ANGLE		= 0;
	public const float DOWN_ANGLE	= 180;
	public const float LEFT_ANGLE	= -90;
	public const float RIGHT_ANGLE	= 90;
	
	public LayerMask checkLayermaskWall;
	public LayerMask checkLayermaskContent;
	
	public int arrows = 2;
	
	public GameObject goWinEffect;
	public GameObject goAttackEffect;
	public GameObject goGetItemEffect;
	
	public AudioClip soundMove;
	public AudioClip soundAttacked;
	public AudioClip soundGetTreasure;
	public AudioClip soundGetItem;
	public AudioClip[] soundDeads;
	
	private Transform leftCheck;
	private Transform rightCheck;
	private Transform frontCheck;
	private Transform backCheck;
	private Transform centerCheck;
	private Transform faceDirect;
	
	/// <summary>
	/// True when a wall lies between the character and that side's check marker, which blocks
	/// moving that way.
	/// </summary>
	private bool leftHit;
	private bool rightHit;
	private bool frontHit;
	private bool backHit;
	
	/// <summary>
	/// Set for the whole turn-and-move tween so that input is ignored until OnMoveComplete clears
	/// it.
	/// </summary>
	private bool isMoving;
	/// <summary>
	/// Starts false, so nothing moves until another script sets CanMove or calls
	/// OnShotEnemyComplete.
	/// </summary>
	private bool canMove;
	
	private GameObject goUpArrow;
	private GameObject goDownArrow;
	private GameObject goLeftArrow;
	private GameObject goRightArrow;
	private GameObject characterStatue;
	
	private HUBManager hubManager;
	private CharacterAnimator characterAnimator;
	
	public float durationMove = 1;
	/// <summary>
	/// Starts at DOWN_ANGLE, so the first move downward skips the turn tween.
	/// </summary>
	private float currentAngle = DOWN_ANGLE;

	void Awake() 
	{
		// Init Game Object
		characterStatue = transform.FindChild("Statue").gameObject;
		leftCheck = transform.FindChild("LeftCheck");
		rightCheck = transform.FindChild("RightCheck");
		frontCheck = transform.FindChild("FrontCheck");
		centerCheck = transform.FindChild("CenterCheck");
		backCheck = transform.FindChild("BackCheck");
		
		goUpArrow = transform.FindChild("AlignArrowUp").gameObject;
		goDownArrow = transform.FindChild("AlignArrowDown").gameObject;
		goLeftArrow = transform.FindChild("AlignArrowLeft").gameObject;
		goRightArrow = transform.FindChild("AlignArrowRight").gameObject;
		
		characterAnimator = gameObject.GetComponent<CharacterAnimator>();
		hubManager = GameObject.Find("HubManager").GetComponent<HUBManager>();
	}
	
	// Use this for initialization
	void Start () 
	{
		canMove = false;
		// Runs the wall probe once so the hit flags and arrows match the starting cell.
		checkMoveDirect();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Input.GetKey(KeyCode.UpArrow)) {
			OnMoveUp();
		}
		
		if (Input.GetKey(KeyCode.DownArrow)) {
			OnMoveDown();
		}
		
		if (Input.GetKey(KeyCode.LeftArrow)) {
			OnMoveLeft();
		}
		
		if (Input.GetKey(KeyCode.RightArrow)) {
			OnMoveRight();
		}
	}
	
	/// <summary>
	/// Each OnMove* method targets the neighbouring cell one unit away and is accepted only when
	/// idle, allowed to move and not walled on that side.
	/// </summary>
	public void OnMoveLeft()
	{
		if ( !isMoving && !leftHit && canMove ) {
			Vector3 vec = transform.position;
			vec += new Vector3(-1, 0, 0);
			OnTurn(vec, LEFT_ANGLE);
		}
	}
	
	public void OnMoveRight()
	{
		if ( !isMoving && !rightHit && canMove ) {
			Vector3 vec = transform.position;
			vec += new Vector3(1, 0, 0);
			OnTurn(vec, RIGHT_ANGLE);
		}
	}
	
	public void OnMoveUp()
	{
		if ( !isMoving && !frontHit && canMove ) {
			Vector3 vec = transform.position;
			vec += new Vector3(0, 0, 1);
			OnTurn(vec, UP_ANGLE);
		}
	}
	
	public void OnMoveDown()
	{
		if ( !isMoving && !backHit && canMove ) {
			Vector3 vec = transform.position;
			vec += new Vector3(0, 0, -1);
			OnTurn(vec, DOWN_ANGLE);
		}
	}
	
	/// <summary>
	/// Turning before moving example: facing down (180) and pressing left (-90) differ, so the
	/// statue rotates for 0.4s and iTween then calls OnMove with vec. Pressing down again would
	/// call OnMove at once.
	/// </summary>
	private void OnTurn(Vector3 vec, float angle)
	{
		if ( angle != currentAngle ) {
			currentAngle = angle;
			Hashtable ht = new Hashtable();
			ht.Add("y", angle);
			ht.Add("time", 0.4f);
			ht.Add("oncomplete", "OnMove");
			ht.Add("onCompleteTarget", this.gameObject);
			ht.Add("oncompleteparams", vec);
			ht.Add("easetype", iTween.EaseType.easeInOutQuart);
			iTween.RotateTo(characterStatue, ht);
		}
		else {
			OnMove(vec);
		}
		// This is set after either branch starts its tween, so both paths lock input until
		// OnMoveComplete.
		isMoving = true;
		hideArrow();
	}
	
	private void OnMove(Vector3 vec)
	{
		Hashtable ht = new Hashtable();
		ht.Add("x", vec.x);
		ht.Add("z", vec.z);
		ht.Add("time", durationMove);
		ht.Add("oncomplete", "OnMoveComplete");
		ht.Add("easetype", iTween.EaseType.easeInOutQuart);
		// Only x and z are tweened, so the height stays the same; iTween calls OnMoveComplete on
		// this object when the tween ends.
		iTween.MoveTo(this.gameObject, ht);
		
		audio.PlayOneShot(soundMove);
	}
	
	private void OnMoveComplete()
	{
		isMoving = false;
		checkMoveDirect();
		
		// Walls are probed before content, so an item pickup can re-show arrows while other
		// outcomes leave them hidden.
		checkCellStandingOn();
	}
	
	private void checkCellStandingOn()
	{
		RaycastHit hit;
		// Detects content on the current cell by casting from the character to the CenterCheck
		// marker against the content layers only.
		bool isHit = Physics.Linecast(transform.position, centerCheck.position, out hit, checkLayermaskContent.value );
		if ( isHit ) {
			hideArrow();
			GameObject go = hit.collider.gameObject;
			// Tags that are not listed are ignored, so the arrows stay hidden after
			// checkCellStandingOn until another checkMoveDirect call.
			switch ( go.tag )
			{
				case "Treasure" :
					handleGetTreasure(go);
					break;
				case "Trap":
					handleHitTrap(go);
					break;
				case "EnemyAttack":
					handleHitEnemy(go);
					break;
				case "Arrow" :
					handleHitItem(go);
					break;
				default:
					break;
			}
		}
	}
	
	private void handleHitItem(GameObject go) 
	{
		
		ItemScript item = go.transform.GetComponent<ItemScript>();
		item.OnHitItem();
		// typeItem 0 adds one arrow and updates the HUD label; 1 adds a star to the shared
		// GameState.
		switch(item.typeItem)
		{
			case 0:
				arrows++;
				hubManager.lbArrow.text = "Arrow = " + arrows;
				break;
			case 1:
				GameState gameState = GameObject.Find("GameState").GetComponent<GameState>();
				gameState.star++;
				break;
			default:
				break;
		}
		Instantiate(goGetItemEffect, transform.position + Vector3.up * 2, Quaternion.identity);
		audio.PlayOneShot(soundGetItem);
		checkMoveDirect();
	}
	
	private void handleHitEnemy(GameObject go) 
	{
		canMove = false;
		// The hit collider's parent is expected to carry EnemyScript.
		EnemyScript enemy = go.transform.parent.transform.GetComponent<EnemyScript>();
		enemy.OnAttack();
		StartCoroutine(onShowAnimationDead("You are dead. Do not step on front of the bear"));
		
		Instantiate(goAttackEffect, transform.position + Vector3.up, Quaternion.identity);
		audio.PlayOneShot(soundAttacked);
	}
	
	private void handleHitTrap(GameObject go) {
		canMove = false;
		
		TrapScript trap = go.transform.GetComponent<TrapScript>();
		trap.OnShowEffect();
		StartCoroutine(onShowAnimationDead("You are dead. Remember, avoid from the cell has skull symbol"));
	}
	
	/// <summary>
	/// Waits half a second before the death animation, result popup and music fade. Random.Range
	/// with integers excludes the upper bound, so idx stays within soundDeads.
	/// </summary>
	private IEnumerator onShowAnimationDead(string text)
	{
		yield return new WaitForSeconds(0.5f);
		characterAnimator.OnAnimationDead();
		hubManager.OnShowPopupResult(false, false, text);
		int idx = UnityEngine.Random.Range(0, soundDeads.Length);
		audio.PlayOneShot( soundDeads[idx] );
		
		InitializeGame gameLevel = GameObject.Find("GameLevel").GetComponent<InitializeGame>();
		gameLevel.FadeOutMusicBg(false);
	}
	
	private void handleGetTreasure(GameObject go)
	{
		Instantiate(goWinEffect, transform.position, Quaternion.identity);
		TreasureScript treasure = go.transform.FindChild("chest_002").GetComponent<TreasureScript>();
		treasure.OnHitTreasure();
		audio.PlayOneShot(soundGetTreasure);
	}
	
	/// <summary>
	/// Casts from the character to each side marker against the wall layers; each arrow is shown
	/// only where its linecast hit nothing.
	/// </summary>
	public void checkMoveDirect()
	{
		leftHit = Physics.Linecast(transform.position, leftCheck.position, checkLayermaskWall.value);
		rightHit = Physics.Linecast(transform.position, rightCheck.position, checkLayermaskWall.value);
		frontHit = Physics.Linecast(transform.position, frontCheck.position, checkLayermaskWall.value);
		backHit = Physics.Linecast(transform.position, backCheck.position, checkLayermaskWall.value);
		
		goUpArrow.SetActive(!frontHit);
		goDownArrow.SetActive(!backHit);
		goLeftArrow.SetActive(!leftHit);
		goRightArrow.SetActive(!rightHit);
	} 
	
	public void setDefaultDirect()
	{
		// Points the statue toward the back marker, lowered by 0.5 units.
		characterStatue.transform.LookAt(backCheck.position - new Vector3(0, 0.5f, 0));
	}
	
	private void hideArrow()
	{
		goUpArrow.SetActive(false);
		goDownArrow.SetActive(false);
		goLeftArrow.SetActive(false);
		goRightArrow.SetActive(false);
	}
	
	private void showArrow()
	{
		goUpArrow.SetActive(true);
		goDownArrow.SetActive(true);
		goLeftArrow.SetActive(true);
		goRightArrow.SetActive(true);
	}
	
	/// <summary>
	/// Spends one arrow and freezes movement until OnShotEnemyComplete restores it and refreshes
	/// the arrows.
	/// </summary>
	public void OnShotEnemy()
	{
		arrows--;
		hubManager.lbArrow.text = "Arrow = " + arrows;
		canMove = false;
	}
	
	public void OnShotEnemyComplete()
	{
		canMove = true;
		checkMoveDirect();
	}
	
	public bool CanMove
	{
		get {
			return canMove;
		}
		set {
			canMove = value;
		}
	}
}
