// Replaces part of NGUI, the UI library: a list of item kinds, found through the databases in the
// scene.
using System.Collections.Generic;
using UnityEngine;

public class InvDatabase : MonoBehaviour {
	private static List<InvDatabase> _databases = new List<InvDatabase>();

	public List<InvBaseItem> items = new List<InvBaseItem>();

	/// <summary>
	/// The databases in the scene, destroyed ones left out.
	/// </summary>
	public static List<InvDatabase> list {
		get {
			_databases.RemoveAll(database => database == null);
			return _databases;
		}
	}

	private void Awake() {
		_databases.Add(this);
	}

	/// <summary>
	/// The item kind of that id in any database, or null.
	/// </summary>
	public static InvBaseItem FindByID(int id) {
		foreach (InvDatabase database in list) {
			foreach (InvBaseItem item in database.items) {
				if (item.id == id) {
					return item;
				}
			}
		}
		return null;
	}
}
