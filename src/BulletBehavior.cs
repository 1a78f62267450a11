using UnityEngine;
 
/// <summary>
/// Moves forward every frame, bounces off ricochet layers a limited number of times, and damages
/// and disappears on the first hit against a damage layer.
/// </summary>
public class BulletBehavior : MonoBehaviour { 

	[SerializeField] private LayerMask _ricochetLayers;	// What layers count as bounce surfaces
	[SerializeField] private LayerMask _damageLayers;	// What layers can be damaged by this bullet
	[SerializeField] private LayerMask _ownerLayer;		// Which layer the owner has
	[SerializeField] private GameObject _ricochetPrefab;// What gets created when we hit a bounceable surface
	[SerializeField] private float _damage;				// How much damage do we do?
	[SerializeField] private float _power;				// How hard are we pushed forward?
	[SerializeField] public float _ownerID;				// Passed to the animator as the owner
	[SerializeField] private int _ricochet = 3;			// How many times can we bounce before being destroyed?
	[SerializeField] private float _lifetime = 10f;



	public float Damage { get { return _damage; } set { _damage = value; } }
	public float Power { get { return _power; } set { _power = value; } }



	// Use this for initialization
	void Awake () {

		// Owner is read only once, at Awake, so _ownerID must already hold its value when the
		// bullet is created; a later change does not reach the animator.
		GetComponent<Animator>().SetFloat("Owner", _ownerID);

	}
	
	// Update is called once per frame
	void Update () {

		// The check runs before the decrement, so the bullet lasts one extra frame after _lifetime
		// reaches zero.
		if (_lifetime <= 0) {	// Destroy the bullet on timeout
			Destroy(gameObject);
		}

		_lifetime -= Time.deltaTime;


		// Move forward 
		rigidbody2D.AddForce(new Vector2(transform.forward.x * Power, transform.forward.y * Power));
	}


	// Autodestruct happens here
	void OnCollisionEnter2D(Collision2D coll) {
		// 1 << layer picks out that layer's bit in the mask, e.g. layer 8 gives 256. Ricochet is
		// tested first, so a layer in both masks only bounces.
		if ((_ricochetLayers.value & (1 << coll.gameObject.layer)) != 0) {	// Did we hit a ricochet surface?

			// With the default of 3, the third hit on a ricochet surface destroys the bullet, so
			// it bounces twice.
			_ricochet--;

			if (_ricochet <= 0) {	// Destroy the bullet on ricochet failure
				Debug.Log("Bullet destroyed from ricocheting");
				Destroy(gameObject);
				return;
			}

			if (_ricochetPrefab != null) {
				// Keeps the bullet's own z so the effect is drawn at the bullet's depth.
				Vector3 pos = new Vector3(coll.contacts[0].point.x, coll.contacts[0].point.y, transform.position.z);
				Instantiate(_ricochetPrefab, pos, Quaternion.identity);
			}

		}
		else if ((_damageLayers.value & (1 << coll.gameObject.layer)) != 0) {
			Debug.Log(coll.gameObject.name + " takes " + _damage + " damage.");
			// Damage our target
			coll.gameObject.SendMessage("TakeDamage", (int)_damage, SendMessageOptions.DontRequireReceiver);
			Destroy(gameObject);
		}

	}


}
