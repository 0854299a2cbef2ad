// The host's part of the Unity player, on the stand-ins of stubs/: loads level 0 and plays frames,
// then reads typed lines. "Escape" presses the back key; any other line clicks the button wired to
// that public method of a script in the scene. After each, 4 s of game time, then the screen.
using System;
using System.Reflection;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program {
	public static void Main () {
		Application.LoadLevel(0);
		bool running = Run();
		Console.Write(Screen());
		string line;
		while (running && (line = Console.ReadLine()) != null) {
			if (!Play(line)) {
				Console.WriteLine("no button " + line);
				continue;
			}
			running = Run();
			if (running)
				Console.Write(Screen());
		}
	}

	// Presses the back key, or calls the method as its button would; false when no script has it.
	public static bool Play (string line) {
		if (line == "Escape") {
			UnityPlayer.PressKey(KeyCode.Escape);
			return true;
		}
		foreach (MonoBehaviour script in Object.FindObjectsOfType<MonoBehaviour>()) {
			MethodInfo method = script.GetType().GetMethod(line, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			if (method != null) {
				method.Invoke(script, null);
				return true;
			}
		}
		return false;
	}

	// 4 s of game time in 0.1 s frames; false once the game quits.
	public static bool Run () {
		for (int i = 0; i < 40; i++)
			if (!UnityPlayer.Frame(0.1f))
				return false;
		return true;
	}

	// Each object on screen, indented by its depth, with its label's text and texture's name.
	public static string Screen () {
		StringBuilder screen = new StringBuilder("== " + Application.loadedLevelName + "\n");
		foreach (GameObject go in Object.FindObjectsOfType<GameObject>())
			if (go.transform.parent == null)
				Show(go.transform, "", screen);
		return screen.ToString();
	}

	static void Show (Transform t, string indent, StringBuilder screen) {
		if (!t.gameObject.activeSelf || t.localScale.Equals(Vector3.zero))
			return;
		// + 0 turns the -0 of a first row into 0.
		screen.Append(indent + t.gameObject.name + " (" + (t.localPosition.x + 0f) + ", " + (t.localPosition.y + 0f) + ")");
		UILabel label = t.gameObject.GetComponent<UILabel>();
		if (label != null)
			screen.Append(": " + label.text);
		UITexture texture = t.gameObject.GetComponent<UITexture>();
		if (texture != null)
			screen.Append(" [" + (texture.mainTexture != null ? texture.mainTexture.name : "") + "]");
		screen.Append("\n");
		for (int i = 0; i < t.childCount; i++)
			Show(t.GetChild(i), indent + "  ", screen);
	}
}
