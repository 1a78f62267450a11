using UnityEngine;

// Manages the bandit sprite
public class BanditAnimator : MonoBehaviour {

	private CharacterMotor _motor;
	private Animator _animator;

	[SerializeField] private GameObject _rightArm; 		// The arm which holds the shooter
	[SerializeField] private float _runSpeedFactor = 1;	// Speed factor for the run animation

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
		_animator.SetBool("Moving", _motor.Running);
		_animator.SetBool("Shooting", _motor.Attacking);

		// Adjust the speed of the run animation
		if (_animator.GetCurrentAnimatorStateInfo(0).IsName("Walk") && _motor.Running) {
			// Run animation speed scales with movement, e.g. MoveSpeed 2 and factor 1.5 give speed
			// 3. Every other state plays at 1.
			_animator.speed = _motor.MoveSpeed * _runSpeedFactor;
		}
		else {
			_animator.speed = 1;
		}

		// Activate and Deactivate the arm based on current animation
		if (_rightArm.GetComponent<BulletShooter>().enabled != _animator.GetCurrentAnimatorStateInfo(0).IsName("Shoot")) {
			_rightArm.GetComponent<BulletShooter>().Reset();
			_rightArm.GetComponent<BulletShooter>().enabled = !_rightArm.GetComponent<BulletShooter>().enabled;
		}

		// Set rotation of arms
		_rightArm.transform.rotation = Quaternion.Euler(Vector3.forward * _motor.LeftArmAngle);
	}
	// ========================
	// ========================

	// Flip the sprite to face the look direction
	void Flip () {
		// Keeps the size of the x scale and takes its sign from LookDirection, e.g. x 2 and
		// LookDirection -1 give -2. This runs through OnFlip.
		transform.localScale = new Vector3(_motor.LookDirection * Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
	}
}
