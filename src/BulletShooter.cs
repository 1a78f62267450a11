/*
 * Fires a bullet each time the character's motor reports Attacking and no cooldown is running,
 * then plays the shot sound. A coroutine clears the cooldown after _shootingCooldown seconds.
 * Motor and sound player come from this object or, failing that, a parent.
 */
using UnityEngine;
using System.Collections;

public class BulletShooter : MonoBehaviour {
	
	[SerializeField] private GameObject		_bulletPrefab;
	[SerializeField] private float			_power = 10.0f;
	[SerializeField] private float			_shootingCooldown = 0.5f;
	[SerializeField] private Transform		_weaponBarrelTip;
	[SerializeField] private Transform		_weaponBarrelBase;
	
	private bool							_cooldown = false;
	
	private CharacterMotor					_motor;
	private SFXPlayer						_sfxPlayer;
	
	public bool isCoolingDown {
		get {
			return _cooldown;
		}
	}

	 // Use this for initialization
	void Awake () {
		_motor  = GetComponent<CharacterMotor>();
		if (_motor == null)
			_motor = NGUITools.FindInParents<CharacterMotor>(this.gameObject);
		
		_sfxPlayer = GetComponent<SFXPlayer>();
		if (_sfxPlayer == null)
			_sfxPlayer = NGUITools.FindInParents<SFXPlayer>(this.gameObject);
	}
	
	private void Update() {
		// The flag is set before the coroutine starts, so a held trigger fires at most once per
		// cooldown period.
		if (_motor.Attacking == true && _cooldown == false) {
			_cooldown = true;
			StartCoroutine(Cooldown(_shootingCooldown));
			
			ShootBullet();
			
			_sfxPlayer.PlayShotSound();
		}
	}

	private System.Collections.IEnumerator Cooldown(float time) {
		yield return new WaitForSeconds(time);
		_cooldown = false;
	}
	
	/// <summary>
	/// Clears the flag immediately, but a Cooldown coroutine already running will still clear it
	/// again when it ends.
	/// </summary>
	public void Reset () {
		_cooldown = false;
	}
	
	void ShootBullet () {
		GameObject bullet = (GameObject) Instantiate(_bulletPrefab, _weaponBarrelTip.position, _weaponBarrelTip.parent.rotation);
		
		// The bullet starts with the shooter's velocity and then gets a push along the barrel, so
		// its speed adds to the character's.
		bullet.rigidbody2D.velocity = _motor.rigidbody2D.velocity;

		bullet.GetComponent<BulletBehavior>().Power = _power;

		// Base-to-tip vector, not normalised: the applied force grows with barrel length as well
		// as _power.
		Vector3 dir = (_weaponBarrelTip.position - _weaponBarrelBase.position);
		
		bullet.rigidbody2D.AddForce(new Vector2(dir.x, dir.y) * _power);
	}
}
