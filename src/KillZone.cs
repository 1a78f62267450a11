/*
 * Deals 1000 damage to the player character above any "Player"-tagged collider entering this
 * trigger.
 */
using UnityEngine;

public class KillZone : MonoBehaviour {
	private void OnTriggerEnter2D(Collider2D collider) {
		if(collider.tag == "Player") {
			NGUITools.FindInParents<PlayerCharacter>(collider.gameObject).TakeDamage(1000);
		}
	}
}
