/*
 * Turns on shadow casting and receiving for this object's sprite renderer when it awakes.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class EnableShadowsOnSprites : MonoBehaviour {
	void Awake () {
		this.gameObject.GetComponent<SpriteRenderer>().castShadows = true;
		this.gameObject.GetComponent<SpriteRenderer>().receiveShadows = true;
	}
}
