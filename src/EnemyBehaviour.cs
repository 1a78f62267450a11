/*
 * Base for enemy AI: Enemy calls See or LostTrack and then Think, and subclasses act through the
 * AIInputMotor fetched in Awake.
 */
using UnityEngine;

[RequireComponent(typeof(Enemy))]
public abstract class EnemyBehaviour : MonoBehaviour {
	protected AIInputMotor inputMotor;
    
    public abstract void Born(EnemySpawner spawner);
    public abstract void Think();

    protected float distanceToPlayer = float.MaxValue;
    
	private void Awake () {
        inputMotor = gameObject.GetComponent<AIInputMotor>();
		OnEnemyBehaviourAwake();
	}
	
	protected virtual void OnEnemyBehaviourAwake() {}
    
    public void See(float distanceToPlayer) {
        this.distanceToPlayer = distanceToPlayer;
    }
    
    public void LostTrack() {
        // float.MaxValue makes every distance threshold fail until the player is seen again.
        distanceToPlayer = float.MaxValue;
    }
}
