/*
 * Runs an enemy: at every thinkTick seconds it raycasts toward the player, reports sight or loss
 * to its EnemyBehaviour, and lets that behaviour think. It also mirrors the model on OnFlip and
 * notifies its spawner on death.
 */
using UnityEngine;

[RequireComponent(typeof(CharacterMotor))]
[RequireComponent(typeof(AIInputMotor))]
public class Enemy : Entity {
	public LayerMask	detectionMask;
	public float		thinkTick;
	
	private EnemyBehaviour	behaviour;
	private float			elapsedTime;
	
	private EnemySpawner	_spawner;
	
	private CharacterMotor	_motor;
	
	protected override void OnAwake() {
		behaviour = gameObject.GetComponent<EnemyBehaviour>();
		
		_motor = GetComponent<CharacterMotor>();
		_motor.OnFlip += Flip;
	}
	
	private void Flip() {
		transform.localScale = new Vector3(_motor.LookDirection * Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
	}
	
	/// <summary>
	/// Born runs here, so the behaviour fetched in OnAwake must exist before a spawner is assigned.
	/// </summary>
	public EnemySpawner spawner {
		set {
			_spawner = value;
			
			behaviour.Born(_spawner);
		}
	}
	
	public override void Die() {
		if (_spawner != null)
			_spawner.SpawnDied();
		
		_sfxPlayer.PlayDeathCry();
		Destroy(gameObject);
	}
	
	private void Update () {
		elapsedTime += Time.deltaTime;
		
        if (elapsedTime >= thinkTick) {
			// Subtracting keeps the overshoot: with thinkTick 0.5 and 0.52 elapsed, 0.02 carries
			// into the next tick.
			elapsedTime -= thinkTick;
			
			Vector3 d = Vector3.Normalize(PlayerCharacter.instance.transform.position - transform.position);
			
			RaycastHit2D hit = Physics2D.Raycast(transform.position, d, float.MaxValue, detectionMask);
			// Only the first hit on detectionMask counts; anything else in front of the player on
			// those layers blocks sight.
			if (hit.collider != null && hit.collider.tag == "Player")
				behaviour.See(Vector3.Distance(transform.position, hit.point));
			else
				behaviour.LostTrack();
			
			behaviour.Think();
		}
	}
}
