// Replaces part of NGUI, the UI library: what a character wears, one item a slot.
using System;
using UnityEngine;

public class InvEquipment : MonoBehaviour {
	private InvGameItem[] _items = new InvGameItem[Enum.GetValues(typeof(InvBaseItem.Slot)).Length];

	public void Equip(InvGameItem item) {
		Replace(item.baseItem.slot, item);
	}

	/// <summary>
	/// Stores the item (null clears the slot) and returns the one it replaced; an item meant for
	/// another slot is handed back. The attachment point of the slot shows the item's model.
	/// </summary>
	public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item) {
		if (item != null && item.baseItem.slot != slot) {
			return item;
		}
		InvGameItem previous = _items[(int)slot];
		_items[(int)slot] = item;
		foreach (InvAttachmentPoint point in GetComponentsInChildren<InvAttachmentPoint>()) {
			if (point.slot == slot) {
				point.Attach(item != null ? item.baseItem.attachment : null);
			}
		}
		return previous;
	}

	public InvGameItem GetItem(InvBaseItem.Slot slot) {
		return _items[(int)slot];
	}
}
