// Replaces part of NGUI, the UI library: a bag of maxItemCount slots.
using System.Collections.Generic;
using UnityEngine;

public class UIItemStorage : MonoBehaviour {
	public int maxItemCount = 8;

	private List<InvGameItem> _items = new List<InvGameItem>();

	public InvGameItem GetItem(int slot) {
		return slot >= 0 && slot < _items.Count ? _items[slot] : null;
	}

	/// <summary>
	/// Swaps the item with the slot's and returns the old one; a slot out of range hands the item
	/// back.
	/// </summary>
	public InvGameItem Replace(int slot, InvGameItem item) {
		if (slot < 0 || slot >= maxItemCount) {
			return item;
		}
		while (_items.Count <= slot) {
			_items.Add(null);
		}
		InvGameItem previous = _items[slot];
		_items[slot] = item;
		return previous;
	}
}
