// Replaces part of NGUI, the UI library: the two helpers that the scripts call.
using UnityEngine;

public static class NGUITools {
	/// <summary>
	/// The T on the object itself, else on its nearest parent that has one; null when none.
	/// </summary>
	public static T FindInParents<T>(GameObject go) where T : Component {
		for (Transform t = go.transform; t != null; t = t.parent) {
			T found = t.GetComponent<T>();
			if (found != null) {
				return found;
			}
		}
		return null;
	}

	/// <summary>
	/// A whole number from min to max, both included.
	/// </summary>
	public static int RandomRange(int min, int max) {
		return Random.Range(min, max + 1);
	}
}
