/*
 * Stores the last-awakened player in a static accessor. Dying disables its motor and plays a death
 * cry, and winning loads the End scene.
 */
using UnityEngine;

public class PlayerCharacter : Entity {

	private static PlayerCharacter _instance = null;
	public static PlayerCharacter instance { get { return _instance;} }


	// Override Awake
	protected override void OnAwake() {
		_instance = this;
	}


	public override void Die () {
		GetComponent<CharacterMotor>().enabled = false;
		_sfxPlayer.PlayDeathCry();
	}

	// Called when you beat the game
	public void Win() {
		Application.LoadLevel("End");
	}

}
