using UnityEngine;

// Manages the gunslinger sprite
public class GunslingerAnimator : MonoBehaviour {

	private CharacterMotor _motor;
	private Animator _animator;

	[SerializeField] private GameObject _leftArm;	// The arm which holds the shooter
	[SerializeField] private GameObject _rightArm;



	// Unity callbacks
	// ========================
	// ========================
	void Awake () {
		_motor = GetComponent<CharacterMotor>();
		_animator = GetComponentInChildren<Animator>();
		_motor.OnFlip += Flip;
	}
	
	void Update() {
		// Move set animation booleans
		_animator.SetBool("Shooting", _motor.Attacking);

		// Activate and Deactivate the arm based on current animation
		if (_leftArm.activeSelf != _animator.GetCurrentAnimatorStateInfo(0).IsName("Shoot")) {
			// Both shooters are reset before their arms are shown or hidden.
			_leftArm.GetComponent<BulletShooter>().Reset();
			_rightArm.GetComponent<BulletShooter>().Reset();
			_leftArm.SetActive(!_leftArm.activeSelf);
			_rightArm.SetActive(!_rightArm.activeSelf);
		}

		// Set rotation of arms
		_leftArm.transform.rotation = Quaternion.Euler(Vector3.forward * _motor.LeftArmAngle);
		// Both arms take the same angle, so they always point the same way.
		_rightArm.transform.rotation = Quaternion.Euler(Vector3.forward * _motor.LeftArmAngle);
	}
	// ========================
	// ========================

	// Flip the sprite to face the look direction
	void Flip () {
		transform.localScale = new Vector3(_motor.LookDirection * Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
	}
}
