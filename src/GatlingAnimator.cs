using UnityEngine;

// Manages the gatling sprite
public class GatlingAnimator : MonoBehaviour {

	private CharacterMotor _motor;

	[SerializeField] private GameObject _body;		// The body of the gatling gun
	[SerializeField] private GameObject _gatlingGun;// The arm which holds gatling
	private Animator _bodyAnim;
	private Animator _gatlAnim;
	private BulletShooter _shooter;


	// Unity callbacks
	// ========================
	// ========================
	void Awake () {
		_motor = GetComponent<CharacterMotor>();
		_motor.OnFlip += Flip;

		// Join animators and shooter
		_bodyAnim = _body.GetComponent<Animator>();
		// The gun's animator and shooter are looked up in the children of _gatlingGun, and the
		// Shoot state is read from the gun's animator, not the body's.
		_gatlAnim = _gatlingGun.GetComponentInChildren<Animator>();
		_shooter = _gatlingGun.GetComponentInChildren<BulletShooter>();
	}
	
	void Update() {
		// Move set animation booleans
		_bodyAnim.SetBool("Shooting", _motor.Attacking);
		_gatlAnim.SetBool("Shooting", _motor.Attacking);

		// Activate and Deactivate the arm based on current animation
		if (_shooter.enabled != _gatlAnim.GetCurrentAnimatorStateInfo(0).IsName("Shoot")) {
			_shooter.Reset();
			_shooter.enabled = !_shooter.enabled;
		}

		// Set rotation of arms
		_gatlingGun.transform.rotation = Quaternion.Euler(Vector3.forward * _motor.LeftArmAngle);
	}
	// ========================
	// ========================

	// Flip the sprite to face the look direction
	void Flip () {
		// Keeps the size of the x scale and sets its sign from LookDirection through OnFlip.
		transform.localScale = new Vector3(_motor.LookDirection * Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
	}
}
