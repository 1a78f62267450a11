/*
 * Feeds CharacterMotor state to every Animator among its children, keyed by child object name,
 * each frame. It also rotates the left arm's pivot to the aim angle, mirrors the model on OnFlip,
 * and holds a Landing flag for half a second after OnLand.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(CharacterMotor))]
public class PlayerCharacterAnimator : MonoBehaviour {
	private Dictionary<string, Animator>	_animators;
	private CharacterMotor					_motor;
	
	[SerializeField] private float	_runSpeedFactor;
	
	private void Awake () {
		_motor = GetComponent<CharacterMotor>();
		_motor.OnFlip += Flip;
		_motor.OnLand += Land;
		
		_animators = new Dictionary<string, Animator>();
		Animator[] animators = this.GetComponentsInChildren<Animator>();
		// Duplicate child names make Add throw; children named ArmLeft and Legs must exist for the
		// lookups below.
		foreach (Animator animator in animators)
			_animators.Add(animator.gameObject.name, animator);
	}
	
	private void Update () {
		Animate();
		
		// Rotates ArmLeft's parent, the pivot, rather than the animated arm itself.
		_animators["ArmLeft"].transform.parent.rotation = Quaternion.Euler(Vector3.forward * _motor.LeftArmAngle);
	}
							
	private void Animate() {
		foreach (Animator a in _animators.Values) {
			a.SetBool("Running",  _motor.Running);
			a.SetBool("Jumping",  _motor.Jumping);
			a.SetBool("Falling",  _motor.Falling);
			
			if (a.GetCurrentAnimatorStateInfo(0).IsName("Run") && _motor.Running)
				a.speed = _motor.MoveSpeed * _runSpeedFactor;
			else
				a.speed = 1;
		}
		
		_animators["ArmLeft"].SetBool("Shooting", _motor.Attacking);
		
		// Facing and movement directions differ when walking backwards while aiming the other way.
		_animators["Legs"].SetBool("Reverse", _motor.LookDirection != _motor.MoveDirection);

		// Legs read state from layer 2, so that Animator needs at least three layers.
		if (_animators["Legs"].GetCurrentAnimatorStateInfo(2).IsName("Run") && _motor.Running)
			_animators["Legs"].speed = _motor.MoveSpeed * _runSpeedFactor;
		else
			_animators["Legs"].speed = 1;
	}
	
	private void Flip() {
		transform.localScale = new Vector3(_motor.LookDirection * Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
	}
	
	private void Land() {
		foreach (Animator a in _animators.Values) {
			a.SetBool("Landing",  true);
		}
		// Each landing starts its own reset, so an earlier coroutine can clear Landing sooner
		// after a quick second landing.
		StartCoroutine(ResetLand());
	}
	
	private IEnumerator ResetLand() {
		yield return new WaitForSeconds(0.5f);

		foreach (Animator a in _animators.Values) {
			a.SetBool("Landing",  false);
		}
	}
}
