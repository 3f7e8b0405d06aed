/*
 * Builds a grid board for a theme and level from the string map in MapData, parenting every
 * created object under a supplied board object. GenerateBoard lays one tile per cell and hands
 * each cell's code to CheckCellInfo, which spawns the matching prefab. It then calls
 * GenerateBorder, which adds four walls and centres the "CameraAxis" object on the grid.
 * boardGameHolder is set in GenerateBoard, and both helpers read it, so GenerateBoard must run
 * first.
 */
using UnityEngine;

public class MapMaker : MonoBehaviour 
{
	public const string CHARACTER = "c";
	public const string TRAP = "t";
	public const string ENEMY = "e";
	public const string OBSTACLE = "o";
	public const string TREASURE = "s";
	public const string ARROW = "w";
	
	public const string UP = "u";
	public const string DOWN = "d";
	public const string LEFT = "l";
	public const string RIGHT = "r";
	
	/// <summary>
	/// Indexed by theme number; one material per theme.
	/// </summary>
	public Material[] tiles;
	public GameObject borderPrefab;
	public GameObject tilePrefab;
	
	private GameObject boardGameHolder;
	private GameObject cameraHolder;
	
	/// <summary>
	/// Each array is indexed by the single digit in a cell code, so only indices 0–9 can be
	/// reached.
	/// </summary>
	public GameObject[] characters;
	public GameObject[] traps;
	public GameObject[] enemys;
	public GameObject[] obstacles;
	public GameObject[] treasures;
	public GameObject[] arrows;
	
	// Use this for initialization
	void Start () 
	{
	}
	
	public void GenerateBoard(int theme, int level, GameObject boardGame) 
	{
		// Sets the material on the prefab before cloning, so every tile made in this call gets the
		// theme's material.
		tilePrefab.renderer.material = tiles[theme];
		boardGameHolder = boardGame; 				
		
		int col = MapData.Theme[theme].colum;
		int row = MapData.Theme[theme].row;
		
		// arrMap must hold at least col*row entries, read row by row.
		int countCell = col * row;
		int cellIndex;
		
		string[] arrMap = MapData.Theme[theme].level[level].arrayMap;
		for(cellIndex = 0; cellIndex < countCell; cellIndex++) 
		{
			// Cell centres sit at half units: with col 5, cell 7 gives x = 2 + 0.5 = 2.5 and y = 1
			// + 0.5 = 1.5. Rows run along negative z, so the position is (2.5, 0, -1.5).
			float x = cellIndex % col + 0.5f;
			float y = cellIndex / col + 0.5f;
			Vector3 tilePosition = new Vector3 (x, 0, -y);
			GameObject newTile = Instantiate(tilePrefab, Vector3.zero, Quaternion.identity) as GameObject;
		
			newTile.transform.parent = boardGameHolder.transform;
			newTile.transform.localPosition = tilePosition;
			
			//check map
			string cInfo = arrMap[cellIndex];
			
			// Entries of length one or less get only a tile, with nothing placed on it.
			if (cInfo.Length > 1)
			{
				CheckCellInfo(cInfo, tilePosition);
			}
							
			
		}
		
		GenerateBorder(col, row);
	}
	
	/// <summary>
	/// Each wall is one unit thick and spans a full side. The bottom wall at z 0.5 and the top wall
	/// at -row-0.5 sit just outside the first and last rows, whose centres are -0.5 and -row+0.5.
	/// </summary>
	void GenerateBorder(int col, int row) 
	{
		GameObject bottomBorder = Instantiate(borderPrefab, Vector3.zero, Quaternion.identity) as GameObject;
		bottomBorder.transform.parent = boardGameHolder.transform;
		bottomBorder.transform.localScale = new Vector3(col, 2, 1);
		bottomBorder.transform.localPosition = new Vector3(col/2f, 1f, 0.5f);
		
		GameObject topBorder = Instantiate(borderPrefab, Vector3.zero, Quaternion.identity) as GameObject;
		topBorder.transform.parent = boardGameHolder.transform;
		topBorder.transform.localScale = new Vector3(col, 2, 1);
		topBorder.transform.localPosition = new Vector3(col/2f, 1f, -row - 0.5f);
		
		GameObject leftBorder = Instantiate(borderPrefab, Vector3.zero, Quaternion.identity) as GameObject;
		leftBorder.transform.parent = boardGameHolder.transform;
		leftBorder.transform.localScale = new Vector3(1, 2, row);
		leftBorder.transform.localPosition = new Vector3(-0.5f, 1f, -row / 2f);
		
		GameObject rightBorder = Instantiate(borderPrefab, Vector3.zero, Quaternion.identity) as GameObject;
		rightBorder.transform.parent = boardGameHolder.transform;
		rightBorder.transform.localScale = new Vector3(1, 2, row);
		rightBorder.transform.localPosition = new Vector3(col + 0.5f, 1f, -row / 2f);
		
		// Assumes an object named "CameraAxis" exists in the scene.
		cameraHolder = GameObject.Find("CameraAxis");
		cameraHolder.transform.position = new Vector3(col/2f, 0, -row/2f);
		
	}
	
	/// <summary>
	/// A cell code is read as three characters: a type letter, a digit used as the prefab index,
	/// and a direction letter.
	/// </summary>
	void CheckCellInfo(string cInfo, Vector3 vec) 
	{
		//Find type and level 
		string type = cInfo[0].ToString();	
		int level = int.Parse(cInfo[1].ToString());
		string directPos = cInfo[2].ToString();
		
		float directAngle = 0f;
		// An unknown direction letter leaves the angle at 0.
		switch(directPos) 
		{
			case UP: directAngle = CharacterControl.UP_ANGLE;break;
			case DOWN: directAngle = CharacterControl.DOWN_ANGLE; break;
			case LEFT: directAngle = CharacterControl.LEFT_ANGLE; break;
			case RIGHT: directAngle = CharacterControl.RIGHT_ANGLE; break;
		}
		
		// An unknown type letter places nothing.
		switch (type) 
		{
		case CHARACTER:
			GameObject goCharacter = Instantiate(characters[level], Vector3.zero, Quaternion.identity) as GameObject;
			goCharacter.transform.parent = boardGameHolder.transform;
			goCharacter.transform.localPosition = vec;
			// A character is never rotated by the direction letter; its facing comes from its own
			// setDefaultDirect handler.
			goCharacter.SendMessage("setDefaultDirect");
			break;
		case TRAP:
			GameObject goTrap = Instantiate(traps[level], Vector3.zero, Quaternion.identity) as GameObject;
			goTrap.transform.parent = boardGameHolder.transform;
			// Traps, enemies, treasures and arrows are raised 0.01 above the height used for
			// characters and obstacles.
			vec += new Vector3(0f, 0.01f);
			goTrap.transform.localPosition = vec;
			goTrap.transform.Rotate(0f, directAngle, 0f);
			break;
		case ENEMY:
			GameObject goEnemy = Instantiate(enemys[level], Vector3.zero, Quaternion.identity) as GameObject;
			goEnemy.transform.parent = boardGameHolder.transform;
			vec += new Vector3(0f, 0.01f);
			goEnemy.transform.localPosition = vec;
			goEnemy.transform.Rotate(0f, directAngle, 0f);
			break;
		case OBSTACLE:
			GameObject goObstacle = Instantiate(obstacles[level], Vector3.zero, Quaternion.identity) as GameObject;
			goObstacle.transform.parent = boardGameHolder.transform;
			goObstacle.transform.localPosition = vec;
			goObstacle.transform.Rotate(0f, directAngle, 0f);
			break;
		case TREASURE:
			GameObject goTreasure = Instantiate(treasures[level], Vector3.zero, Quaternion.identity) as GameObject;
			goTreasure.transform.parent = boardGameHolder.transform;
			vec += new Vector3(0f, 0.01f);
			goTreasure.transform.localPosition = vec;
			goTreasure.transform.Rotate(0f, directAngle, 0f);
			break;
		case ARROW:
			GameObject goArrow = Instantiate(arrows[level], Vector3.zero, Quaternion.identity) as GameObject;
			goArrow.transform.parent = boardGameHolder.transform;
			vec += new Vector3(0f, 0.01f);
			goArrow.transform.localPosition = vec;
			goArrow.transform.Rotate(0f, directAngle, 0f);
			// Passes the digit to the arrow. DontRequireReceiver means an arrow prefab with no
			// InitItem handler raises no error.
			goArrow.SendMessage("InitItem", level, SendMessageOptions.DontRequireReceiver);
			break;
		}
		
	}
	
}
