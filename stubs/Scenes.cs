// Stand-in for the Unity scenes, which are not written: for each level only the objects that the
// scripts' fields name, named after those fields and wired as the scene would wire them.
using UnityEngine;

public static class Scenes {
	// The levels in build order: level 0 is the menu.
	public static string[] levels = { "Main Menu", "Magic Card", "Magic Number100", "Magic Number60", "Magic Symbol" };

	public static void Build (string level) {
		switch (level) {
		case "Main Menu":
			new GameObject("MainMenu").AddComponent<MainMenu>();
			break;
		case "Magic Number100":
		case "Magic Number60":
			Trick(new GameObject("MagicNumberScript").AddComponent<MagicNumberScript>(), false);
			break;
		case "Magic Symbol":
			MagicSymbolScript symbol = new GameObject("MagicSymbolScript").AddComponent<MagicSymbolScript>();
			GameObject panelDialog = Trick(symbol, true);
			Child("TweenRotation", panelDialog).AddComponent<TweenRotation>();
			symbol.item = Child("item", panelDialog).AddComponent<UITexture>();
			symbol.item.gameObject.SetActive(false);
			symbol.numPrefab.AddComponent<UITexture>();
			break;
		}
	}

	// The fields that both tricks have; returns panelDialog.
	static GameObject Trick (MonoBehaviour script, bool help) {
		Set(script, "bgHelp", Child("bgHelp", null)).SetActive(help);
		GameObject panelDialog = Set(script, "panelDialog", Child("panelDialog", null));
		panelDialog.SetActive(false);
		Set(script, "lblTitle", Child("lblTitle", null).AddComponent<UILabel>());
		Set(script, "lblMagic", Child("lblMagic", null).AddComponent<UILabel>());
		Set(script, "lbTable", Child("lbTable", null).AddComponent<UILabel>()).text = "Table 1";
		Set(script, "btnNext", Child("btnNext", null));
		Set(script, "lblNumber", Child("lblNumber", panelDialog).AddComponent<UILabel>());
		Set(script, "parentNum", Child("parentNum", null).transform);
		// Prefabs stay under an inactive holder: off screen and out of the frame loop.
		GameObject prefabs = Child("prefabs", null);
		prefabs.SetActive(false);
		Set(script, "numPrefab", Child("numPrefab", prefabs)).AddComponent<UILabel>();
		return panelDialog;
	}

	static GameObject Child (string name, GameObject parent) {
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		return go;
	}

	static T Set<T> (MonoBehaviour script, string field, T value) {
		script.GetType().GetField(field).SetValue(script, value);
		return value;
	}
}
