/*
 * Holds the chosen world, level and stars; Awake loads MapData while MapData.isFirst is set.
 */
using UnityEngine;

public class GameState : MonoBehaviour 
{
	public int currentThem;
	public int currentLevel;
	public int star;
	
	void Awake() 
	{
		if(MapData.isFirst) 
		{
			ParseXML.loadXML();
			MapData.isFirst = false;
		}
	}
}
