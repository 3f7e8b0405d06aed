// Stand-in for the Unity engine (written here from the game's calls, not Unity's code):
// Object, GameObject, Component, Behaviour and MonoBehaviour, with only what the scripts use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o)
		{
			return o != null && !o.destroyed;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject clone = source.Clone(map);
			foreach (KeyValuePair<object, object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					Player.CopyFields(pair.Key, pair.Value, map);
			clone.name = source.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			clone.Wake();
			return (Object)map[original];
		}

		public static void Destroy(Object obj)
		{
			// Destroys at once here; Unity delays destruction until the end of the current frame.
			if (obj is GameObject)
				((GameObject)obj).Kill();
			else if (obj is Component)
			{
				// A removed component gets no OnDestroy here, unlike Unity, which calls it on a
				// destroyed script.
				obj.destroyed = true;
				((Component)obj).gameObject.components.Remove((Component)obj);
			}
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			Player.kept.Add(obj as GameObject ?? ((Component)obj).gameObject);
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		public Transform transform;
		internal bool activeSelf = true;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Player.roots.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public Renderer renderer
		{
			get { return GetComponent<Renderer>(); }
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public void SetActive(bool value)
		{
			// Only Awake runs here on activation; Unity also calls OnEnable and OnDisable as an
			// object turns on and off.
			if (destroyed || activeSelf == value)
				return;
			activeSelf = value;
			Wake();
		}

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			// Reaches scripts of inactive objects too, which Unity's SendMessage skips.
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToArray())
				received |= Player.Call(script, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Console.WriteLine("error: SendMessage " + methodName + " has no receiver on " + name);
		}

		public static GameObject Find(string name)
		{
			return Player.Active().FirstOrDefault(go => go.name == name);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return FindGameObjectsWithTag(tag).FirstOrDefault();
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Player.Active().Where(go => go.tag == tag).ToArray();
		}

		// Awake for the scripts not awoken yet, once the object is active in the hierarchy.
		internal void Wake()
		{
			if (!activeInHierarchy)
				return;
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToArray())
				if (!script.awoken)
				{
					script.awoken = true;
					Player.Call(script, "Awake");
				}
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.Wake();
		}

		internal void Kill()
		{
			if (destroyed)
				return;
			destroyed = true;
			transform.SetParent(null);
			Player.roots.Remove(this);
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.Kill();
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToArray())
				if (script.awoken)
					Player.Call(script, "OnDestroy");
		}

		internal GameObject Clone(Dictionary<object, object> map)
		{
			GameObject clone = new GameObject(name);
			clone.tag = tag;
			clone.layer = layer;
			clone.activeSelf = activeSelf;
			map[this] = clone;
			map[transform] = clone.transform;
			clone.transform.localPosition = transform.localPosition;
			clone.transform.localRotation = transform.localRotation;
			clone.transform.localScale = transform.localScale;
			foreach (Component component in components)
				if (!(component is Transform))
				{
					Component copy = (Component)Activator.CreateInstance(component.GetType());
					copy.gameObject = clone;
					clone.components.Add(copy);
					map[component] = copy;
				}
			foreach (Transform child in transform.children)
				child.gameObject.Clone(map).transform.SetParent(clone.transform);
			return clone;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public AudioSource audio
		{
			get { return GetComponent<AudioSource>(); }
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		internal bool started;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal List<Player.Routine> routines = new List<Player.Routine>();

		public static void print(object message)
		{
			Console.WriteLine(message);
		}

		public void StartCoroutine(IEnumerator routine)
		{
			Player.Routine started = new Player.Routine { body = routine };
			routines.Add(started);
			Player.Step(this, started);
		}

		public void StartCoroutine(string methodName)
		{
			StartCoroutine((IEnumerator)Player.Method(GetType(), methodName).Invoke(this, null));
		}

		public void StopAllCoroutines()
		{
			routines.Clear();
		}
	}
}
