/*
 * Holds input state in protected fields that subclasses write and other code reads through
 * read-only getters.
 */
using UnityEngine;

public class InputMotor : MonoBehaviour {
	protected bool _fire1;
	protected bool _jump;
	protected bool _crouch;
	protected float _moveHorizontal;
	protected float _aimVertical;
	protected float _aimHorizontal;
	/// <summary>
	/// Marks AimingPoint, a world position, as the current aim; the XBox motor sets this when the
	/// mouse moves and clears it on vertical aim-stick input.
	/// </summary>
	protected bool _usePointAiming;
	protected Vector3 _aimingPoint;

	public bool Fire1 { get { return _fire1; } }
	public bool Jump { get { return _jump; } }
	public bool Crouch { get { return _crouch; } }
	public float MoveHorizontal { get { return _moveHorizontal; } }
	public float AimVertical { get { return _aimVertical; } }
	public float AimHorizontal { get { return _aimHorizontal; } }
	public bool UsePointAiming { get { return _usePointAiming; } }
	public Vector3 AimingPoint { get { return _aimingPoint; } }
}
