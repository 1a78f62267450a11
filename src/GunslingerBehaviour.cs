/*
 * Makes an enemy pop up from cover while the player is within shootingDistance: it stays hidden,
 * with kinematic bodies and colliders off, for hidingTicks thinks, then aims and fires for
 * shootingTicks thinks, and repeats. Once the player is out of range, a shooting gunslinger hides
 * at once; a hiding one keeps its tick count. Update re-aims every frame while shooting.
 */
using UnityEngine;

public class GunslingerBehaviour : EnemyBehaviour {
    public float	shootingDistance;
    public float	speed;
	public int		hidingTicks;
	public int		shootingTicks;
	
	private int			ticks;
    private State		state;
    
    public enum State {
        HIDING,
        SHOOTING
    };

	protected override void OnEnemyBehaviourAwake () {
        // Every gunslinger starts hidden.
        Hide();
    }
    
    public override void Born(EnemySpawner spawner) {}
    
    private void SetAllRigidbodiesKinematic(bool value) {
        Rigidbody[] rigidbodies = gameObject.GetComponentsInChildren<Rigidbody>();
        foreach (Rigidbody body in rigidbodies)
            body.isKinematic = value;
    }
    
    private void SetAllCollidersEnabled(bool value) {
        gameObject.GetComponent<BoxCollider2D>().enabled = value;
        gameObject.GetComponent<CircleCollider2D>().enabled = value;
        // GetComponentsInChildren also returns the root's own components, so the two root
        // colliders are set again here.
        BoxCollider2D[] boxColliders = gameObject.GetComponentsInChildren<BoxCollider2D>();
        foreach (BoxCollider2D boxCollider in boxColliders)
            boxCollider.enabled = value;
        CircleCollider2D[] circleColliders = gameObject.GetComponentsInChildren<CircleCollider2D>();
        foreach (CircleCollider2D circleCollider in circleColliders)
            circleCollider.enabled = value;
    }

    private void Hide() {
        inputMotor.Idle();
        SetAllRigidbodiesKinematic(true);
        SetAllCollidersEnabled(false);
        state = State.HIDING;
		ticks = 0;
    }
    
    private void Shoot() {
        inputMotor.Shoot(PlayerCharacter.instance.transform.position);
        // Fire stays true from this call until Hide calls Idle.
        SetAllCollidersEnabled(true);
        SetAllRigidbodiesKinematic(false);
        state = State.SHOOTING;
		ticks = 0;
    }
    
    public override void Think() {
        if (distanceToPlayer <= shootingDistance) {
			// Incremented before comparing, so with hidingTicks 3 shooting begins on the third
			// in-range think.
			ticks++;
			switch (state) {
			case State.HIDING:
				if (ticks >= hidingTicks)
					Shoot();
				break;
			case State.SHOOTING:
				if (ticks >= shootingTicks)
					Hide();
				break;
			}
		} else {
            if (state == State.SHOOTING)
                Hide();
        }
    }
    
    private void Update() {
        if (state == State.SHOOTING)
            inputMotor.Aim(PlayerCharacter.instance.transform.position);
    }
}
