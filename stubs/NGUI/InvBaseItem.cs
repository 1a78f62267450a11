// Replaces part of NGUI, the UI library: the kind of an item, as the inventory database holds it.
using System;
using UnityEngine;

[Serializable]
public class InvBaseItem {
	public enum Slot {
		None,
		Hat,
		Weapon,
		Body,
		Boots
	}

	public int id;
	public string name;
	public Slot slot;
	public int minItemLevel = 1;
	public int maxItemLevel = 1;
	/// <summary>
	/// The model shown at the InvAttachmentPoint of the slot while the item is worn.
	/// </summary>
	public GameObject attachment;
}
