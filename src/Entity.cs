/*
 * Base for damageable objects: Awake finds a sound player on this object or a parent, then calls
 * OnAwake for subclass setup.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
[RequireComponent(typeof(CircleCollider2D))]
[RequireComponent(typeof(Rigidbody2D))]
public abstract class Entity : MonoBehaviour {
	[SerializeField]
	private int _hitPoints;

	protected SFXPlayer _sfxPlayer;

	public bool isDead {
		get {
			return _hitPoints == 0;
		}
	}

	private void Awake() {
		_sfxPlayer = GetComponent<SFXPlayer>();
		if(_sfxPlayer == null)
			_sfxPlayer = NGUITools.FindInParents<SFXPlayer>(this.gameObject);

		OnAwake();
	}

	protected virtual void OnAwake() {
		// void so I can still use Awake in children
	}

	public abstract void Die();

	public void TakeDamage(int damage) {
		// Hit points are clamped at zero, so 1000 damage on 30 hit points leaves 0, isDead becomes
		// true and Die runs.
		_hitPoints = Mathf.Max(0, _hitPoints - damage);

		if(_hitPoints == 0) {
			Die();
		}
	}
}
