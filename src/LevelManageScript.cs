/*
 * Builds the world-selection screen from MapData.Theme: a button per theme in one grid, and a
 * hidden level launcher per theme filled with level items. A world button calls OnChangePage,
 * which hides every launcher, shows the chosen one and puts the theme name in the label.
 */
using UnityEngine;

public class LevelManageScript : MonoBehaviour 
{
	public GameObject gridWorldHolder;
	public GameObject gridSubLevelLauncher;
	
	public GameObject itemWorldPrefab;
	public GameObject itemSubLevelPrefab;
	public GameObject subLevelHolder;
	
	public string[] worldsName;
	
	private GameObject goGameState;
	/// <summary>
	/// One launcher per theme, indexed like MapData.Theme; it stays null until InitWorldLevel runs,
	/// which OnChangePage checks before using it.
	/// </summary>
	private GameObject [] subLevel;
	private UILabel lbWorldName;
	
	// Use this for initialization
	void Awake() 
	{
		lbWorldName = GameObject.Find("lbWorldName").GetComponent<UILabel>();
		goGameState = GameObject.Find("GameState");
		
		// Keeps the GameState object alive across scene loads, where other scripts look it up by
		// name.
		DontDestroyOnLoad(goGameState);
		
		// The grid stays disabled while items are added and is re-enabled once all of them are
		// parented.
		gridWorldHolder.GetComponent<UIGrid>().enabled = false;
		InitWorldLevel();
	}
	
	void InitWorldLevel() 
	{
		int countWorld = MapData.Theme.Count;
		subLevel = new GameObject[countWorld];
		for(int i = 0; i < countWorld; i++) 
		{
			// Init world icon
			GameObject newGridItem = Instantiate(itemWorldPrefab, Vector3.zero, Quaternion.identity) as GameObject;
			// Assumes worldsName has at least as many entries as there are themes.
			newGridItem.SendMessage("OnInitBackground", worldsName[i], SendMessageOptions.DontRequireReceiver);
			// Copies i so each click delegate keeps its own index; the for variable is shared, so
			// with 3 themes every button would otherwise call OnChangePage(3).
			int page = i;
			EventDelegate.Add(newGridItem.GetComponent<UIButton>().onClick, delegate { OnChangePage(page); });
			
			newGridItem.transform.parent = gridWorldHolder.transform;
			newGridItem.transform.localScale = new Vector3(1f, 1f, 1f);
			
			// Init grid sub level
			InitSubLevel(i);
		}
		
		// Needs at least one theme; the first launcher is the one visible on entry.
		subLevel[0].SetActive(true);
		gridWorldHolder.GetComponent<UIGrid>().enabled = true;
	}
	
	void InitSubLevel(int nTheme) 
	{
		int countSubLevel = MapData.Theme[nTheme].level.Count;
		
		GameObject newGridSubLevel = Instantiate(gridSubLevelLauncher, Vector3.zero, Quaternion.identity) as GameObject;
		newGridSubLevel.transform.parent = subLevelHolder.transform;
		newGridSubLevel.transform.localScale = new Vector3(1f, 1f, 1f);
		newGridSubLevel.transform.localPosition = Vector3.zero;
		
		subLevel[nTheme] = newGridSubLevel;
		
		GameObject goGrid = newGridSubLevel.transform
											.FindChild("ScrollView")
											.FindChild("Grid").gameObject;
		
		goGrid.GetComponent<UIGrid>().enabled = false;
		
		for(int i = 0; i < countSubLevel; i++) 
		{
			GameObject newGridItem = Instantiate(itemSubLevelPrefab, Vector3.zero, Quaternion.identity) as GameObject;
			// Passes theme index, level index, status and star as one array, since SendMessage
			// takes a single argument.
			object[] args = { nTheme, i, MapData.Theme[nTheme].level[i].status, MapData.Theme[nTheme].level[i].star};
			newGridItem.SendMessage("OnInitSubLevel", args, SendMessageOptions.DontRequireReceiver);
			newGridItem.transform.parent = goGrid.transform;
			newGridItem.transform.localScale = new Vector3(1f, 1f, 1f);
		}
		
		goGrid.GetComponent<UIGrid>().enabled = true;
		
		newGridSubLevel.SetActive(false);
		
	}
	
	public void OnChangePage(int page) 
	{
		if(subLevel == null) 
		{
			return;
		}
		
		for(int i = 0; i < subLevel.Length; i++) 
		{
			subLevel[i].SetActive(false);
		}
		
		GameObject chosenSubLevel = subLevel[page];
		chosenSubLevel.SetActive(true);
		
		lbWorldName.text = MapData.Theme[page].name;
		
		UIScrollView scrollView = chosenSubLevel.transform
										.FindChild("ScrollView").GetComponent<UIScrollView>();
		
		scrollView.Scroll(-40f);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.Escape)) 
		{
			print("quit game");
			
			Application.LoadLevel("Home");	
		}
	}

	public void OnClickHome() 
	{
		Application.LoadLevel("Home");
	}
}
