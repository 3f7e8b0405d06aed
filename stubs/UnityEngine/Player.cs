// Stand-in for the Unity player loop (not Unity's code): the scene's root objects, scene
// loading at the end of a frame, Start and Update, coroutines on scaled time, messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Player
	{
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static bool quit;
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
		internal static string pendingScene;
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static int frame;

		internal class Routine
		{
			public IEnumerator body;
			public float until;
			public int frame;
		}

		// Active objects, depth first, in the order they were made.
		public static List<GameObject> Active()
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in roots.ToArray())
				Collect(go, list);
			return list;
		}

		static void Collect(GameObject go, List<GameObject> list)
		{
			if (!go.activeSelf || go.destroyed)
				return;
			list.Add(go);
			foreach (Transform child in go.transform.children)
				Collect(child.gameObject, list);
		}

		public static void Frame(float seconds)
		{
			frame++;
			Time.unscaledDeltaTime = seconds;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			List<GameObject> objects = Active();
			foreach (Behaviour behaviour in Behaviours(objects))
				if (!behaviour.started)
				{
					behaviour.started = true;
					Call(behaviour, "Start");
				}
			// Only Start and Update run here; Unity also calls LateUpdate, FixedUpdate and its
			// other event methods.
			foreach (Behaviour behaviour in Behaviours(objects))
				Call(behaviour, "Update");
			foreach (MonoBehaviour script in Behaviours(objects).OfType<MonoBehaviour>())
				foreach (Routine routine in script.routines.ToArray())
					if (routine.frame < frame && Time.time >= routine.until)
						Step(script, routine);
			if (pendingScene != null)
				LoadScene();
		}

		static IEnumerable<Behaviour> Behaviours(List<GameObject> objects)
		{
			foreach (GameObject go in objects)
				foreach (Behaviour behaviour in go.components.OfType<Behaviour>().ToArray())
					if (behaviour.enabled && !behaviour.destroyed && go.activeInHierarchy)
						yield return behaviour;
		}

		static void LoadScene()
		{
			string name = pendingScene;
			pendingScene = null;
			foreach (GameObject go in roots.ToArray())
				if (!kept.Contains(go))
					go.Kill();
			Console.WriteLine("scene " + name);
			scenes[name]();
			foreach (GameObject go in roots.ToArray())
				go.Wake();
		}

		internal static void Step(MonoBehaviour owner, Routine routine)
		{
			bool more = false;
			try
			{
				more = routine.body.MoveNext();
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e);
			}
			if (!more || !owner.routines.Contains(routine))
			{
				owner.routines.Remove(routine);
				return;
			}
			// Any yielded value other than WaitForSeconds waits one frame here; Unity gives
			// others, such as WaitForFixedUpdate, their own timing.
			WaitForSeconds wait = routine.body.Current as WaitForSeconds;
			routine.until = Time.time + (wait == null ? 0 : wait.seconds);
			routine.frame = frame;
		}

		internal static MethodInfo Method(Type type, string name)
		{
			MethodInfo method;
			string key = type.FullName + ":" + name;
			if (!methods.TryGetValue(key, out method))
			{
				for (Type t = type; method == null && t != typeof(Component); t = t.BaseType)
					method = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name);
				methods[key] = method;
			}
			return method;
		}

		// Calls the method of that name, private or not, with the value when it takes one.
		internal static bool Call(Component target, string name, object value = null)
		{
			MethodInfo method = Method(target.GetType(), name);
			if (method == null)
				return false;
			try
			{
				method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine("error: " + e.InnerException);
			}
			return true;
		}

		// Instantiate copies public fields; references into the original point at the clone's own.
		internal static void CopyFields(object source, object clone, Dictionary<object, object> map)
		{
			// Copies public fields only; Unity's Instantiate also copies serialized private fields
			// and skips public ones marked NonSerialized.
			foreach (FieldInfo field in source.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				if (field.Name != "gameObject")
					field.SetValue(clone, Remap(field.GetValue(source), map));
		}

		static object Remap(object value, Dictionary<object, object> map)
		{
			object mapped;
			if (value != null && map.TryGetValue(value, out mapped))
				return mapped;
			IList list = value as IList;
			if (list == null)
				return value;
			IList copy = value is Array ? (IList)((Array)value).Clone() : (IList)Activator.CreateInstance(value.GetType());
			for (int i = 0; i < list.Count; i++)
				if (value is Array)
					copy[i] = Remap(list[i], map);
				else
					copy.Add(Remap(list[i], map));
			return copy;
		}
	}
}
