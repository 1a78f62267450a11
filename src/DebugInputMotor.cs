/*
 * Copies inspector-editable fields into the InputMotor fields every frame, so a character can be
 * driven by values set by hand in the editor. Any value left unchanged is written again each
 * frame.
 */
using UnityEngine;

public class DebugInputMotor : InputMotor {
	
	[SerializeField] private bool		_Fire1;
	[SerializeField] private bool		_Jump;
	[SerializeField] private bool		_Crouch;
	
	[SerializeField] private float	_MoveHorizontal;
	[SerializeField] private float	_AimVertical;
	[SerializeField] private float	_AimHorizontal;
	
	[SerializeField] private bool		_UsePointAiming;
	[SerializeField] private Vector3	_AimingPoint;
	
	// Update is called once per frame
	void Update () {
		_fire1          = _Fire1;
		_jump           = _Jump;
		_crouch         = _Crouch;
		_moveHorizontal = _MoveHorizontal;
		_aimVertical    = _AimVertical;
		_aimHorizontal  = _AimHorizontal;
		_usePointAiming = _UsePointAiming;
		_aimingPoint    = _AimingPoint;
	}
}
