/*
 * Turns the attached InputMotor's values into Rigidbody2D forces and state flags each physics
 * step, exposing them through read-only properties and the OnFlip and OnLand events. FixedUpdate
 * follows a fixed order: aiming and facing, crouch and running, jump hold and speed caps, ground
 * check and landing, air collision check, then move direction and the platform height pin. Ground
 * and air checks are layer-filtered box overlaps, so results depend on _groundLayer and
 * _airCollisionLayer.
 */
using UnityEngine;

// Serves the purpose of abstracting a player from using pure input, but from percieving the game for using it's environment
[RequireComponent(typeof(InputMotor))]
public class CharacterMotor : MonoBehaviour {
	public delegate void callback_void_void();
	/// <summary>
	/// Raised whenever _lookDirection changes sign.
	/// </summary>
	public event callback_void_void OnFlip;
	/// <summary>
	/// Raised on a step where the character is grounded after having been marked falling.
	/// </summary>
	public event callback_void_void OnLand;
	
	[SerializeField] private float _runAcceleration 	= 100.0f;
	[SerializeField] private float _runSpeed 			= 6.0f;
	
	[SerializeField] private float _jumpAcceleration 	= 20.0f;
	[SerializeField] private float _jumpHeight 			= 20.0f;

	[SerializeField] private float _maximumAngleRange = 45;
	
	[SerializeField] private LayerMask	_groundLayer;
	[SerializeField] private LayerMask	_airCollisionLayer;
	
	private int  _lookDirection = 1; // direction of character model
	private int  _moveDirection = 1; // direction of character movement
	private float _hSpeed;
	
	private bool _running 		= false;
	private bool _jumping 		= false;
	private bool _releasedJump 	= false;
	private bool _falling 		= false;
	
	private bool _grounded 			= false;
	private bool _colliding 		= false;
	
	private int  _collidingDirection = 0;
	
	private bool _crouching 		= false;
	
	private bool _attacking			= false;
	
	// The angle.
	private float	_armLAngle			= 0;
	
	/// <summary>
	/// While set, _platformY holds the height that the character is pinned to while resting on
	/// ground.
	/// </summary>
	private bool _platformSustaining = false;
	private float _platformY = 0;
	
	private InputMotor				_inputMotor;
	
	private Transform _groundCheck;
	
	public int LookDirection {
		get {
			return _lookDirection;
		}
	}
	
	public int MoveDirection {
		get {
			return _moveDirection;
		}
	}

	public float MoveSpeed {
		get {
			return _hSpeed;
		}
	}
	
	public bool Running {
		get {
			return _running;
		}
	}
	
	public bool Jumping {
		get {
			return _jumping;
		}
	}
	
	public bool Falling {
		get {
			return _falling;
		}
	}
	
	public bool Attacking {
		get {
			return _attacking;
		}
	}
	
	public float LeftArmAngle {
		get {
			return _armLAngle;
		}
	}
	
	public float MaximumAngleRange {
		get {
			return _maximumAngleRange;
		}
	}
	
	private void Awake () {
		_inputMotor = GetComponent<InputMotor>();

		// Stops before looking up GroundCheck, leaving the component disabled so FixedUpdate never
		// runs.
		if (!_inputMotor) {
			this.enabled = false;
			Debug.LogError("No InputMotor configured for CharacterMotor on " + gameObject.name);
            return;
		}
		
		// CheckGrounded needs a child named GroundCheck that carries a BoxCollider2D.
		_groundCheck = transform.Find("GroundCheck");
		
		CheckGrounded();
	}
	
	private void FixedUpdate () {
		_attacking = _inputMotor.Fire1;
		
		if (_inputMotor.UsePointAiming == true) {
			Vector3 aimingDirection = _inputMotor.AimingPoint - this.transform.position;
			float armAngle = Vector3.Angle(aimingDirection, Vector3.up);
			// Aiming 60 degrees above level gives 30 from up, then 60, and the clamp cuts it to 45
			// with the default range.
			armAngle = 90 - armAngle;
			_armLAngle = Mathf.Clamp(armAngle, -_maximumAngleRange, _maximumAngleRange);
			
			// Unity's Mathf.Sign returns 1 for 0, so a point straight above or below counts as
			// facing right.
			if (Mathf.Sign(_lookDirection) != Mathf.Sign(aimingDirection.x)) {
				_lookDirection = (int) Mathf.Sign(aimingDirection.x);
			 	if (OnFlip != null)
					OnFlip();	
			}
		} else {
		
			_armLAngle = _inputMotor.AimVertical * _maximumAngleRange;
		
			// Zero horizontal aim keeps the current facing.
			if (_inputMotor.AimHorizontal != 0 && _lookDirection != Mathf.Sign (_inputMotor.AimHorizontal)) {
				_lookDirection = (int) Mathf.Sign (_inputMotor.AimHorizontal);
			 	if (OnFlip != null)
					OnFlip();
			}
		}
		
		// Crouch is only updated while grounded; in the air the last value is kept.
		if (_grounded == true)
			_crouching = _inputMotor.Crouch;
		
		if (_crouching == false) {
			float horizontalInput = _inputMotor.MoveHorizontal;
		
			if (_inputMotor.MoveHorizontal != 0) {
				if (_grounded == true)
					_running = true;

				// Stops pushing toward the side of an air collision, but input away from it still
				// applies.
				if ( (_colliding == false || _collidingDirection != Mathf.Sign(horizontalInput))) {
					rigidbody2D.AddForce(Vector2.right * horizontalInput * _runAcceleration);
				}
			} else {
				_running = false;
				
				if (_grounded == true) {
					// Braking: above 5 units/s an opposing force of five times the speed is
					// applied (vx 8 gives -40); at or below that, horizontal velocity is set to
					// zero.
					if (Mathf.Abs (rigidbody2D.velocity.x) > 5.0f) 
						rigidbody2D.AddForce(Vector2.right * -rigidbody2D.velocity.x * 5);
					else
						rigidbody2D.velocity = new Vector2(0, rigidbody2D.velocity.y);
				}
			}
			
			if (Mathf.Abs(rigidbody2D.velocity.x) > _runSpeed) {
				rigidbody2D.velocity = new Vector2(_runSpeed * Mathf.Sign(rigidbody2D.velocity.x), rigidbody2D.velocity.y);
			}
		} else {
			_running = false;
		}
	
		
		// A jump gets upward force every step while the button is held, until it is released,
		// vertical speed reaches _jumpHeight, or vertical speed is exactly zero.
		if (_jumping == true && _releasedJump == false && _inputMotor.Jump == false) {
			_releasedJump = true;
		}
		
		if (_inputMotor.Jump == true && _grounded == true && _jumping == false) {
			_jumping = true;
			_releasedJump = false;
			_crouching = false;
		}
		
		if (_inputMotor.Jump == true && _releasedJump == false && _jumping == true) {
			rigidbody2D.AddForce(Vector2.up * _jumpAcceleration);
		}
		
		
		// Vertical speed of exactly zero, as at the apex or against a ceiling, ends the jump
		// boost.
		if (rigidbody2D.velocity.y == 0)
			_releasedJump = true;
		
		if (rigidbody2D.velocity.y > _jumpHeight) {
			_releasedJump = true;
			rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, _jumpHeight);
		}
		
		if (_jumping == true) {
			if (rigidbody2D.velocity.y <= 0)
				_falling = true;
		}
		
		// Landing resets all jump state; OnLand fires only if the character was falling before.
		CheckGrounded();
		if (_grounded == true) {
			if (_falling == true && OnLand != null)
				OnLand();
			_jumping = false;
			_releasedJump = false;
			_falling = false;
		}
		
		// Leaving the ground without jumping, such as walking off a ledge, counts as falling.
		if (_grounded == false && _jumping == false)
			_falling = true;
		
		CheckForwardCollisionInAir();
		
		//need for simulating a central pivot stabilizer
		if (Mathf.Sign(rigidbody2D.velocity.x) != _moveDirection) {
			// Needed because Sign(0) is 1, which would otherwise reset the direction to right
			// whenever the character stops.
			if (!Mathf.Approximately(rigidbody2D.velocity.x, 0))
				_moveDirection = (int) Mathf.Sign(rigidbody2D.velocity.x);
		}
		
		_hSpeed = Mathf.Abs(rigidbody2D.velocity.x);
		
		// While grounded and sinking with neither jump nor crouch held, vertical velocity is
		// zeroed and y is held at the height recorded on the first such step.
		if (_grounded == true && rigidbody2D.velocity.y < 0 && _inputMotor.Jump == false && _inputMotor.Crouch == false) {
			
			if (_platformSustaining == false) {
				_platformSustaining = true;
				_platformY = transform.position.y;
			}
			
			rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, 0);
			transform.position = new Vector3(transform.position.x, _platformY, transform.position.z);
		} else {
			_platformSustaining = false;
		}
	}
	
	// Checks if the character is grounded, and therefore can perform jumps and is affected by running friction
	void CheckGrounded() {
		BoxCollider2D col = _groundCheck.GetComponent<BoxCollider2D>();
		Vector2 position = new Vector2(transform.position.x, transform.position.y);
		
		// The box uses GroundCheck's collider center and size offset from the character's own
		// position, not from the child's.
		Collider2D floor = Physics2D.OverlapArea(position + col.center - col.size/2, position + col.center + col.size/2, _groundLayer);
		if (floor) {
			_grounded = true;
		} else {
			_grounded = false;
		}
	}
	
	// Checks in what direction is the character colliding to stop accelerating/running against solid objects (not platforms)
	void CheckForwardCollisionInAir() {
		if (_grounded == true) {
			_colliding = false;
			return;
		}
		
		BoxCollider2D col = GetComponent<BoxCollider2D>();
		CircleCollider2D circle = GetComponent<CircleCollider2D>();
		
		Vector2 position = transform.position;
		
		// The square is centered on the body box and extends one circle radius each way.
		Collider2D hit = Physics2D.OverlapArea(position + col.center - Vector2.one * circle.radius, position + col.center + Vector2.one * circle.radius, _airCollisionLayer);
		if (!hit) {
			_colliding = false;
			_collidingDirection = 0;
			return;
		} else {
			_colliding = true;
		}
		
		// Side is judged from the hit object's transform position, not from the contact point.
		if (hit.transform.position.x > position.x)
			_collidingDirection = 1;
		else
			_collidingDirection = -1;
	}
}
