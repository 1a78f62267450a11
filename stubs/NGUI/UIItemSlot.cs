// Replaces part of NGUI, the UI library: a slot that a click swaps items with.
using UnityEngine;

public abstract class UIItemSlot : MonoBehaviour {
	/// <summary>
	/// The item carried by the pointer from one click to the next.
	/// </summary>
	private static InvGameItem _carriedItem;

	protected abstract InvGameItem observedItem { get; }
	protected abstract InvGameItem Replace(InvGameItem item);

	/// <summary>
	/// Sent by the UI on a click: the carried item and the slot's trade places.
	/// </summary>
	private void OnClick() {
		if (_carriedItem != null || observedItem != null) {
			_carriedItem = Replace(_carriedItem);
		}
	}
}
