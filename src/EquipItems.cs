/*
 * On start, looks up each listed item ID, builds a game item from it with random quality and
 * level, and equips it on this object's equipment, adding that component if absent. The script
 * then removes only itself.
 */
using UnityEngine;

/// <summary>
/// This script is used to create 'fake' items via a list of item IDs.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;
	
	void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment equip = GetComponent<InvEquipment>();
			
			if (equip == null)
			{
				equip = gameObject.AddComponent<InvEquipment>();
			}
			
			int rarities = 12;
			
			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int itemID = itemIDs[i];
				
				InvBaseItem bi = InvDatabase.FindByID( itemID );
				
				if ( bi != null )
				{
					InvGameItem gi = new InvGameItem( itemID, bi );
					// Quality is drawn from 0 to 11, because the integer Random.Range excludes its
					// upper bound of 12.
					gi.quality = (InvGameItem.Quality) Random.Range(0, rarities );
					
					gi.itemLevel = NGUITools.RandomRange( bi.minItemLevel, bi.maxItemLevel  );
					
					equip.Equip( gi );
				}
				else
				{
					Debug.LogWarning("Can't resolve the item ID of " + itemID);
				}
			}
		}
		
		Destroy(this);
	}
}
