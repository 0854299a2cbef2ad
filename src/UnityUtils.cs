/*
 * Static helpers that destroy a GameObject or its children, with optional filters by tag or name,
 * plus the shared select value that the menu sets.
 */
using UnityEngine;

public class UnityUtils { 
	/// <summary>
	/// Zero means no pick yet. MainMenu.Awake fills it once, and because it is static it keeps its
	/// value across scene loads.
	/// </summary>
	public static int select = 0;
	public static void DestroyObject(GameObject game) {
		if (game == null)
			return;
		Object.Destroy(game);
	}

	/// <summary>
	/// Object.Destroy is deferred to the end of the frame, so childCount and the child indexes stay
	/// fixed during the loop and every child is reached. A null game returns without doing
	/// anything.
	/// </summary>
	public static void DestroyAllChildren(GameObject game) {
		if (game == null)
			return;
		for (int i = 0; i < game.transform.childCount; i++) {
			Object.Destroy(game.transform.GetChild(i).gameObject);
		}
	}
	
	public static void DestroyAllChildrenWithoutTag(GameObject game, string Tag) {
		if (game == null)
			return;
		for (int i = 0; i < game.transform.childCount; i++) {
			// Destroys children whose tag differs from Tag and keeps the ones that match;
			// DestroyAllChildrenWithTag below does the reverse.
			if(game.transform.GetChild(i).gameObject.tag != Tag)
			{
				Object.Destroy(game.transform.GetChild(i).gameObject);
			}
		}
	}

	public static void DestroyAllChildrenWithTag(GameObject game, string Tag) {
		if (game == null)
			return;
		for (int i = 0; i < game.transform.childCount; i++) {
			if(game.transform.GetChild(i).gameObject.tag == Tag)
			{
				Object.Destroy(game.transform.GetChild(i).gameObject);
			}
		}
	}
	
	/// <summary>
	/// Same pattern as the tag filters, but compares each child's GameObject name for an exact
	/// match.
	/// </summary>
	public static void DestroyAllChildrenWithoutName(GameObject game, string Name) {
		if (game == null)
			return;
		for (int i = 0; i < game.transform.childCount; i++) {
			if(game.transform.GetChild(i).gameObject.name != Name)
			{
				Object.Destroy(game.transform.GetChild(i).gameObject);
			}
		}
	}
	
	public static void DestroyAllChildrenWithName(GameObject game, string Name) {
		if (game == null)
			return;
		for (int i = 0; i < game.transform.childCount; i++) {
			if(game.transform.GetChild(i).gameObject.name == Name)
			{
				Object.Destroy(game.transform.GetChild(i).gameObject);
			}
		}
	}
}
