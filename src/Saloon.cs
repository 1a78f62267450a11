/*
 * When a collider tagged Player enters this trigger, the PlayerCharacter above it wins.
 */
using UnityEngine;

public class Saloon : MonoBehaviour {
	private void OnTriggerEnter2D(Collider2D collider) {
		if(collider.tag == "Player") {
			NGUITools.FindInParents<PlayerCharacter>(collider.gameObject).Win();
		}
	}
}
