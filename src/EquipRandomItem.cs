/*
 * On click, picks a random item from the first database list and equips it with random quality and
 * level. It does nothing without an equipment target or with an empty list.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Helper script that instantiates a random item on click.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;
	
	void OnClick ()
	{
		if (equipment == null) return;
		
		List<InvBaseItem> items = InvDatabase.list[0].items;
		
		if (items.Count == 0) return;
		
		int rarities = 12;
		
		int index = Random.Range(0, items.Count);
		InvBaseItem bi = items[index];
		
		// The list index is passed where EquipItems passes an item ID.
		InvGameItem gi = new InvGameItem( index, bi );
		gi.quality = (InvGameItem.Quality) Random.Range(0, rarities );
		gi.itemLevel = NGUITools.RandomRange( bi.minItemLevel, bi.maxItemLevel );
		
		equipment.Equip( gi );
	}
}
