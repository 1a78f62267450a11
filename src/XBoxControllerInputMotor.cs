/*
 * Each frame, reads named input axes into the base motor's fields and turns the mouse position
 * into a world aim point. Moving the mouse switches to point aiming, and any vertical aim-stick
 * input switches back and clears the point.
 */
using UnityEngine;

public class XBoxControllerInputMotor : InputMotor {
	[SerializeField]
	private string _fire1Name = "Fire1";
	[SerializeField]
	private string _jumpName = "Jump";
	[SerializeField]
	private string _crouchName = "Crouch";
	[SerializeField]
	private string _moveHorizontalName = "Horizontal";
	[SerializeField]
	private string _aimVerticalName = "Aim Vertical";
	[SerializeField]
	private string _aimHorizontalName = "Aim Horizontal";
	
	private Vector3 _lastMousePosition;

	private void Awake() {
		_lastMousePosition = Input.mousePosition;
	}

	private void Update() {
		if(_lastMousePosition != Input.mousePosition)
			_usePointAiming = true;

		_lastMousePosition = Input.mousePosition;
		Vector3 fuckingUnityMousePosition = Input.mousePosition;
		// The z is the distance from the camera, so a camera at z = -10 gives 10 and the point
		// lands on the z = 0 plane.
		fuckingUnityMousePosition.z = -Camera.main.transform.position.z;
		_aimingPoint = Camera.main.ScreenToWorldPoint(fuckingUnityMousePosition);

		// A button counts as pressed for any positive axis value.
		_fire1 = Input.GetAxis(_fire1Name) > 0.0f;
		_jump = Input.GetAxis(_jumpName) > 0.0f;
		_crouch = Input.GetAxis(_crouchName) > 0.0f;
		_moveHorizontal = Input.GetAxis(_moveHorizontalName);
		_aimVertical = Input.GetAxis(_aimVerticalName);
		_aimHorizontal = Input.GetAxis(_aimHorizontalName);

		if(_aimVertical != 0.0f) {
			_usePointAiming = false;
			_aimingPoint = Vector3.zero;
		}
	}
}
