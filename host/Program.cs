// The Unity player's part: starts the game, runs its frames and reads one typed command a line.
// Usage: Game [save folder]   (the save folder stands for Application.persistentDataPath)
using System;
using System.Linq;
using UnityEngine;

static class Program
{
	/// <summary>
	/// One simulated frame is 0.05 s of unscaled time.
	/// </summary>
	const float FrameSeconds = 0.05f;

	static void Main(string[] args)
	{
		// Replaces persistentDataPath, the folder where ParseXML keeps lock.xml and star.xml.
		if (args.Length > 0)
			Application.persistentDataPath = args[0];
		// Scene builders and the kept GameState object must exist before Home loads, because a
		// scene load kills every root object that is not kept.
		Scenes.Register();
		Scenes.CreateGameState();
		Application.LoadLevel("Home");
		// Runs one frame so Home is built before the first command is read; Frame loads a pending
		// scene only at its end.
		Player.Frame(FrameSeconds);
		string line;
		while (!Player.quit && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length > 0)
				Run(words[0], words.Skip(1).ToArray());
		}
	}

	static void Run(string command, string[] args)
	{
		switch (command)
		{
			case "look":
				Look();
				return;
			case "wait":
				// The frame count is seconds / 0.05, rounded, so wait 0.12 runs 2 frames (2.4); a
				// quit ends the wait early.
				for (int frames = (int)Math.Round(float.Parse(args[0]) / FrameSeconds); frames > 0 && !Player.quit; frames--)
					Player.Frame(FrameSeconds);
				return;
			case "key":
				KeyCode key;
				if (!Enum.TryParse(args[0], out key))
				{
					Console.WriteLine("no key " + args[0]);
					return;
				}
				// The key is held for exactly one frame, then cleared.
				Input.held.Add(key);
				Player.Frame(FrameSeconds);
				Input.held.Clear();
				return;
		}
		string message = command == "click" ? "OnClick" : command == "tap" ? "OnMouseDown" : command == "press" || command == "release" ? "OnPress" : null;
		if (message == null || args.Length == 0)
		{
			Console.WriteLine("commands: look, click NAME [N], press NAME, release NAME, tap NAME [N], key KEY, wait SECONDS");
			return;
		}
		// Counts from 1 among active objects of that name in depth-first order; the game scene has
		// two objects named btnHome.
		int nth = args.Length > 1 ? int.Parse(args[1]) : 1;
		GameObject target = Player.Active().Where(go => go.name == args[0]).Skip(nth - 1).FirstOrDefault();
		if (target == null)
		{
			Console.WriteLine("no " + args[0] + " on screen");
			return;
		}
		// The value is true only for press, so release sends OnPress(false); a missing receiver is
		// not reported.
		target.SendMessage(message, command == "press", SendMessageOptions.DontRequireReceiver);
		Player.Frame(FrameSeconds);
	}

	// What is on screen: objects with a label, sprite, button, camera or tag, indented by depth.
	static void Look()
	{
		foreach (GameObject go in Player.Active())
		{
			// An object with none of these parts is skipped, whatever its alpha or rotation.
			string text = "";
			UILabel label = go.GetComponent<UILabel>();
			if (label != null)
				text += " \"" + label.text + "\"";
			UISprite sprite = go.GetComponent<UISprite>();
			if (sprite != null)
				text += " [" + sprite.spriteName + "]";
			if (go.GetComponent<UIButton>() != null || go.GetComponent<PressedButton>() != null)
				text += " (button)";
			Camera camera = go.GetComponent<Camera>();
			if (camera != null)
				text += " size " + camera.orthographicSize;
			// Prints floor(x),floor(-z): a position of (3.7, 0, -2.2) gives 3,2.
			if (go.tag != "Untagged")
				text += " #" + go.tag + " " + Math.Floor(go.transform.position.x) + "," + Math.Floor(-go.transform.position.z);
			if (text == "")
				continue;
			Renderer renderer = go.renderer;
			if (renderer != null && renderer.sharedMaterial.color.a < 1)
				text += " alpha " + renderer.sharedMaterial.color.a.ToString("0.00");
			Vector3 local = go.transform.localRotation.eulerAngles;
			// Local angles lie in 0..360, so a zero sum means no local rotation.
			if (local.x + local.y + local.z != 0)
			{
				Vector3 angles = go.transform.eulerAngles;
				text += " turned " + Degrees(angles.x) + "," + Degrees(angles.y) + "," + Degrees(angles.z);
			}
			int depth = 0;
			// Two spaces of indent per ancestor.
			for (Transform parent = go.transform.parent; parent != null; parent = parent.parent)
				depth++;
			Console.WriteLine(new string(' ', depth * 2) + go.name + text);
		}
	}

	static int Degrees(float angle)
	{
		// 359.7 rounds to 360 and wraps to 0.
		return (int)Math.Round(angle) % 360;
	}
}
