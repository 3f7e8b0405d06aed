// Stand-ins for NGUI's widgets (written here from the game's calls, not NGUI's code):
// nothing is drawn; labels and sprites hold what they show, a button runs its onClick.
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UISprite : MonoBehaviour
{
	public string spriteName = "";
}

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick()
	{
		EventDelegate.Execute(onClick);
	}
}

public class UIGrid : MonoBehaviour { }

public class UIScrollView : MonoBehaviour
{
	public void Scroll(float delta)
	{
		transform.localPosition = transform.localPosition + new Vector3(0, delta, 0);
	}
}
