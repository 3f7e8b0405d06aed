// Stand-in for NGUI's EventDelegate (written here from the game's calls, not NGUI's code).
using System.Collections.Generic;

public class EventDelegate
{
	public delegate void Callback();

	private Callback callback;
	private bool oneShot;

	public static void Add(List<EventDelegate> list, Callback callback)
	{
		Add(list, callback, false);
	}

	public static void Add(List<EventDelegate> list, Callback callback, bool oneShot)
	{
		// Adding the same callback twice stores it twice in this stub; NGUI keeps a single entry.
		list.Add(new EventDelegate { callback = callback, oneShot = oneShot });
	}

	public static void Remove(List<EventDelegate> list, Callback callback)
	{
		// Every match is removed here, while NGUI removes only the first and returns whether one
		// was found.
		list.RemoveAll(item => item.callback == callback);
	}

	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate item in list.ToArray())
		{
			if (item.oneShot)
				list.Remove(item);
			item.callback();
		}
	}
}
