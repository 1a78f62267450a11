using UnityEngine;

public class RicochetDieoff : MonoBehaviour {

	/// <summary>
	/// Called by the effect's animation when it ends, and removes the effect.
	/// </summary>
	void DieOff() {
		Destroy(gameObject);
	}

}
