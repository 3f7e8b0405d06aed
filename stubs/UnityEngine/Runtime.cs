// Stand-in for the Unity engine (written here from the game's calls, not Unity's code):
// time, input, application, physics and the components that only hold their values.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public enum KeyCode { Escape, UpArrow, DownArrow, LeftArrow, RightArrow }

	public static class Time
	{
		public static float time, deltaTime, unscaledDeltaTime, timeScale = 1;
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		/// <summary>
		/// Holds true for every frame the key is in the set, unlike Unity, where GetKeyDown is true
		/// only in the frame the key goes down.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) { return held.Contains(key); }
	}

	public static class Application
	{
		public static string dataPath = AppContext.BaseDirectory;
		public static string persistentDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "/TreasureGame";

		public static void LoadLevel(string name) { Player.pendingScene = name; }
		public static void Quit() { Player.quit = true; }
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public struct LayerMask
	{
		public int value;

		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	// A box of its object's world scale at its world position.
	public class Collider : Component { }

	public static class Physics
	{
		public static bool Linecast(Vector3 start, Vector3 end, int layerMask)
		{
			RaycastHit hit;
			return Linecast(start, end, out hit, layerMask);
		}

		/// <summary>
		/// Tests each collider as a box aligned to the world axes, ignoring rotation, and counts a
		/// hit at 0 when the start lies inside the box, unlike Unity, which rotates box colliders
		/// with their object and does not detect a collider the line starts inside.
		/// </summary>
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
		{
			hitInfo = new RaycastHit();
			float nearest = 2;
			foreach (GameObject go in Player.Active())
			{
				Collider collider = go.GetComponent<Collider>();
				if (collider == null || (layerMask & (1 << go.layer)) == 0)
					continue;
				float enter = Enter(start, end, go.transform.position, go.transform.lossyScale * 0.5f);
				if (enter < nearest)
				{
					nearest = enter;
					hitInfo.collider = collider;
				}
			}
			return nearest <= 1;
		}

		// Where the segment enters the box, from 0 to 1, or 2 when it misses.
		static float Enter(Vector3 start, Vector3 end, Vector3 center, Vector3 half)
		{
			float enter = 0, exit = 1;
			for (int i = 0; i < 3; i++)
			{
				float from = start[i], delta = end[i] - start[i], low = center[i] - half[i], high = center[i] + half[i];
				if (Math.Abs(delta) < 1e-6f)
				{
					if (from < low || from > high)
						return 2;
					continue;
				}
				float t0 = (low - from) / delta, t1 = (high - from) / delta;
				enter = Math.Max(enter, Math.Min(t0, t1));
				exit = Math.Min(exit, Math.Max(t0, t1));
				if (enter > exit)
					return 2;
			}
			return enter;
		}
	}

	// Plays nothing; a clip set up by the host sends its message at its end (an animation event).
	public class Animator : Behaviour
	{
		public string eventTrigger, eventMessage;
		public float eventDelay;
		private float left = -1;

		public void SetTrigger(string name)
		{
			if (name == eventTrigger)
				left = eventDelay;
		}

		void Update()
		{
			if (left >= 0 && (left -= Time.deltaTime) < 0)
				gameObject.SendMessage(eventMessage);
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;

		/// <summary>
		/// Plays nothing, unlike Unity, which plays the clip once at this source's volume.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go ? go.GetComponent<Camera>() : null;
			}
		}
	}

	public struct Color
	{
		public float r, g, b, a;
	}

	public class Material : Object
	{
		public Color color = new Color { r = 1, g = 1, b = 1, a = 1 };

		internal Material Copy() { return (Material)MemberwiseClone(); }
	}

	// Its material is its own copy once asked for, as in Unity.
	public class Renderer : Component
	{
		public Material sharedMaterial = new Material();
		private Material own;

		public Material material
		{
			get
			{
				if (own == null)
					own = sharedMaterial = sharedMaterial.Copy();
				return own;
			}
			set { own = sharedMaterial = value; }
		}
	}
}
