/*
 * Binds a UI item slot to one slot of an equipment component, reading and swapping items through
 * it.
 */
using UnityEngine;

/// <summary>
/// Inventory slot used by the equipment.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	public InvEquipment equipment;
	public InvBaseItem.Slot slot;
	
	protected override InvGameItem observedItem { get { return (equipment != null) ? equipment.GetItem(slot) : null; } }
	/// <summary>
	/// Without equipment, the item is handed back unchanged.
	/// </summary>
	protected override InvGameItem Replace (InvGameItem item) { return (equipment != null) ? equipment.Replace(slot, item) : item; }
}
