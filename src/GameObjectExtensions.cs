using UnityEngine;

public static class GameObjectExtensions {

	/// <summary>
	/// The descendant of that name at any depth, inactive ones included, or null.
	/// </summary>
	public static GameObject FindInChildren (this GameObject obj, string name) {
		foreach (Transform child in obj.transform) {
			if (child.name == name)
				return child.gameObject;
			GameObject found = child.gameObject.FindInChildren (name);
			if (found != null)
				return found;
		}
		return null;
	}
}
