/*
 * Collectible item: OnHitItem plays "Collect", OnCollectedItem destroys it, and InitItem stores
 * its type, unboxed from an int.
 */
using UnityEngine;

public class ItemScript : MonoBehaviour 
{
	private Animator aniItem;
	public int typeItem;
	
	void Awake()
	{
		aniItem = transform.GetComponent<Animator>();
	}
	
	public void InitItem(object type)
	{
		typeItem = (int)type;
	}
	
	public void OnHitItem()
	{
		aniItem.SetTrigger("Collect");
	}
	
	public void OnCollectedItem()
	{
		Destroy(this.gameObject);
	}
}
