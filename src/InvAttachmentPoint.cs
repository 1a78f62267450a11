/*
 * Keeps at most one instance of a prefab as a child of this transform, replacing it when a
 * different prefab is attached.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Examples/Item Attachment Point")]
public class InvAttachmentPoint : MonoBehaviour
{
	public InvBaseItem.Slot slot;
	
	GameObject mPrefab;
	GameObject mChild;
	
	/// <summary>
	/// Attach the specified object to the hand.
	/// </summary>
	
	public GameObject Attach (GameObject prefab)
	{
		// Reattaching the current prefab returns the existing child untouched.
		if (mPrefab != prefab)
		{
			mPrefab = prefab;
			
			if (mChild != null) Destroy(mChild);
			
			if (mPrefab != null)
			{
				Transform t = transform;
				mChild = Instantiate(mPrefab, t.position, t.rotation) as GameObject;

				Transform ct = mChild.transform;
				ct.parent = t;
				// Local values are reset after parenting so the child sits exactly on this point
				// at unit scale.
				ct.localPosition = Vector3.zero;
				ct.localRotation = Quaternion.identity;
				ct.localScale = Vector3.one;
			}
		}
		return mChild;
	}
}
