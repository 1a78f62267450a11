/*
 * Turns world-space targets into the axis and button values that player input would set, so AI
 * characters drive CharacterMotor the same way players do. Aim and Shoot set aiming, MoveTo sets
 * movement and jump, and Idle clears them.
 */
using UnityEngine;

public class AIInputMotor : InputMotor {
	public void Aim(Vector3 point) {
		Vector3 direction = point - transform.position;
		
		_moveHorizontal	= 0;
		_aimHorizontal = -Mathf.Sign(direction.x);

		float armAngle = Vector3.Angle(direction, Vector3.up);
		// A level target gives 0 and one straight above gives 90; with a range of 45, a target 30
		// degrees up gives 30/45 ≈ 0.67, stored as -0.67, while any target below clamps to 0.
		armAngle = 90 - armAngle;
		_aimVertical = -Mathf.Clamp01(armAngle / _motor.MaximumAngleRange);
	}
	
	private CharacterMotor	_motor;
	
	private void Awake () {
		_motor = gameObject.GetComponent<CharacterMotor>();
	}
	
	public void Shoot(Vector3 point) {
		Aim(point);
		
        _fire1 = true;
	}
	
	public void Idle() {
        _fire1   = false;
        _moveHorizontal = 0;
        _jump    = false;
    }
	
	public bool MoveTo(Vector3 position, float minDistance) {
		_fire1 = false;

        Vector3 d = position - transform.position;
		
		float distance = d.magnitude;
		
		// Returns false once within minDistance, stopping horizontal input but leaving aim and
		// jump as they were.
		if (distance <= minDistance) {
			_moveHorizontal = 0;
			return false;
		}
		
		float moveSign = Mathf.Sign(d.x);
		
		_moveHorizontal = moveSign;
        _aimHorizontal = -moveSign;	
		_aimVertical = -Mathf.Sign(d.y);
		
		if (d.y > 0) {
			_jump = true;
		} else {
			_jump = false;
		}
        
		return true;
	}
}
