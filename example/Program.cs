// The start: it does the host's part. It builds the scene given as the argument (1 the menu, 2 the
// gameplay), then runs frames at a fixed step and hands the player's typed input to the scripts.
using System;
using System.Linq;
using System.Reflection;
using CnControls;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	static void Main (string[] args)
	{
		Scenes.register ();
		Engine.load (args.Length > 0 ? int.Parse (args [0]) : 2);
		string line;
		while ((line = Console.ReadLine ()) != null) {
			try {
				command (line);
			} catch (TargetInvocationException e) {
				Console.WriteLine ("error: " + e.InnerException);
			}
		}
	}

	/// <summary>
	/// One line of input: key F, touch X Y, click OBJECT.method, wait S, show, or a # comment.
	/// </summary>
	public static void command (string line)
	{
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words.FirstOrDefault ()) {
		case null:
			break;
		case var comment when comment.StartsWith ("#"):
			break;
		case "key" when words.Length == 2 && Enum.TryParse (words [1], out KeyCode key):
			Engine.press (key);
			Engine.frame ();
			break;
		case "touch" when words.Length == 3 && float.TryParse (words [1], out float x) && float.TryParse (words [2], out float y):
			CnInputManager.SetAxis ("TouchHor", x);
			CnInputManager.SetAxis ("TouchVer", y);
			break;
		case "click" when words.Length == 2 && words [1].Split ('.') is [string name, string method]:
			click (name, method);
			break;
		case "wait" when words.Length == 2 && float.TryParse (words [1], out float seconds):
			for (int i = 0; i < Math.Round (seconds / Engine.step); i++) {
				Engine.frame ();
			}
			break;
		case "show" when words.Length == 1:
			show (Scenes.canvas.transform, "");
			Camera camera = Camera.main;
			if (camera) {
				Vector3 forward = camera.transform.forward;
				Console.WriteLine ("camera: field of view {0:0.#}, yaw {1:0.0}, pitch {2:0.0}", camera.fieldOfView, MathF.Atan2 (forward.x, forward.z) / Mathf.Deg2Rad, MathF.Asin (forward.y) / Mathf.Deg2Rad);
			}
			break;
		default:
			Console.WriteLine ("unknown: " + line);
			break;
		}
	}

	/// <summary>
	/// A button press: the public method of that name on a component of the active object.
	/// </summary>
	static void click (string name, string method)
	{
		GameObject obj = GameObject.Find (name);
		MonoBehaviour target = obj?.GetComponents<MonoBehaviour> ().FirstOrDefault (b => b.GetType ().GetMethod (method, Type.EmptyTypes) != null);
		if (target == null) {
			Console.WriteLine ("no button: " + name + "." + method);
			return;
		}
		target.GetType ().GetMethod (method, Type.EmptyTypes).Invoke (target, null);
	}

	static void show (Transform transform, string indent)
	{
		if (!transform.gameObject.activeInHierarchy) {
			return;
		}
		Text text = transform.GetComponent<Text> ();
		Image image = transform.GetComponent<Image> ();
		Console.WriteLine (indent + transform.gameObject.name + (text ? " \"" + text.text + "\"" : "") + (image ? " fill " + image.fillAmount.ToString ("0.00") : ""));
		foreach (Transform child in transform) {
			show (child, indent + "  ");
		}
	}
}
