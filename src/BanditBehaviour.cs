/*
 * Runs a four-state bandit: shoot when close, chase when nearer than chasingDistance, otherwise
 * walk back to the spawner position and idle there. Think picks the state from the last seen
 * distance, and Act turns it into AIInputMotor calls.
 */
using UnityEngine;

[RequireComponent(typeof(Enemy))]
public class BanditBehaviour : EnemyBehaviour {
	private const float EPSILON = 1f;
	
	public float	chasingDistance;
	public float	shootingDistance;
	
	private State	state;
	/// <summary>
	/// Stays at the origin until Born is called from Enemy's spawner setter.
	/// </summary>
	private Vector3 basePosition;
	
	public enum State {
		IDLE,
		CHASING_PLAYER,
		SHOOTING,
		RETURNING_TO_BASE
	};
	
	private void Act() {
		switch (state) {
		case State.IDLE:
			inputMotor.Idle();
			break;
		case State.CHASING_PLAYER:
			inputMotor.MoveTo(PlayerCharacter.instance.transform.position, EPSILON);
			break;
		case State.SHOOTING:
			inputMotor.Shoot(PlayerCharacter.instance.transform.position);
			break;
		case State.RETURNING_TO_BASE:
			inputMotor.MoveTo(basePosition, EPSILON);
			break;
		default:
			throw new System.Exception("unknown state");
		}
	}
	
	public override void Born(EnemySpawner spawner) {
		basePosition = spawner.transform.position;
	}
	
	public override void Think() {
		// Checked in order, so if shootingDistance exceeds chasingDistance the chasing state can
		// never be chosen; after LostTrack the distance is float.MaxValue and this falls to the
		// base branch.
		if (distanceToPlayer <= shootingDistance)
			state = State.SHOOTING;
		else if (distanceToPlayer <= chasingDistance)
			state = State.CHASING_PLAYER;
		else {
			float distance = Vector3.Distance(basePosition, transform.position);
			if (distance < EPSILON)
				state = State.IDLE;
			else
				state = State.RETURNING_TO_BASE;
		}
		
		Act();
	}
}
