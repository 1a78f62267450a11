/*
 * Sets the Animator's Health to 1 at start, then to 0 once the player dies while showing the
 * fadeout; FadeoutFinished loads the Menu scene.
 */
using UnityEngine;

public class Heartbreaker : MonoBehaviour {
	public PlayerCharacter _player;
	public GameObject _fadeout;

	private void Awake() {
		GetComponent<Animator>().SetInteger("Health", 1);
	}

	private void Update() {
		if(_player.isDead) {
			GetComponent<Animator>().SetInteger("Health", 0);
			_fadeout.SetActive(true);
		}
	}

	public void FadeoutFinished() {
		Application.LoadLevel("Menu");
	}
}
