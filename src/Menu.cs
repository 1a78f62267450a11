/*
 * The first key press shows the controls screen, and any later key press loads the Game scene.
 */
using UnityEngine;

public class Menu : MonoBehaviour {
	private bool _shownControls;
	public GameObject _controls;

	private void Update() {
		if(Input.anyKeyDown) {
			if(!_shownControls) {
				_controls.SetActive(true);
				_shownControls = true;
			} else {
				Application.LoadLevel("Game");
			}
		}
	}
}
