using UnityEngine;

public class WeaponCollision : MonoBehaviour {

	[SerializeField] private LayerMask _ignoreLayer;
	[SerializeField] private int _colliding = 0;

	/// <summary>
	/// Counts the triggers now overlapping that are outside the ignore layer. The weapon is
	/// colliding while that count is above zero.
	/// </summary>
	public bool Colliding { get { return _colliding > 0; } }

	// Collision events
	void OnTriggerEnter2D(Collider2D coll) {
		// Don't ignore things that aren't in the ignore layer
		if ((_ignoreLayer.value & (1 << coll.gameObject.layer)) == 0) {
			_colliding++;
		}
	}
	void OnTriggerExit2D(Collider2D coll) {
		// Ignored things were never counted
		if ((_ignoreLayer.value & (1 << coll.gameObject.layer)) != 0) {
			return;
		}

		_colliding--;

		// Clamps the count so an exit without a counted enter cannot push it below zero.
		if (_colliding < 0) {
			_colliding = 0;
		}
	}

}
