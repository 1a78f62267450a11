/*
 * Keeps at most one enemy alive per spawner. While no enemy is spawned, Update adds frame time. On
 * the first check, or once respawnTime has passed, it instantiates enemyPrefab here and gives the
 * enemy a reference back to this spawner. Calling SpawnDied clears the flag so counting resumes.
 */
using UnityEngine;

public class EnemySpawner : MonoBehaviour {
    private const float GIZMO_SIZE = 2.0f;
    private const float HALF_GIZMO_SIZE = GIZMO_SIZE / 2f;
    private const float MINIMUM_DISTANCE_TO_PLAYER = 6.0f;

    public Enemy enemyPrefab;
    public float respawnTime;

    private bool spawned;
    private float elapsedTime;
    /// <summary>
    /// Lets the first check spawn at once. It is cleared even when that spawn is skipped, so later
    /// spawns wait the full respawnTime.
    /// </summary>
    private bool firstTime = true;

    void Awake() {
        this.elapsedTime = 0.0f;
    }

    public void SpawnDied() {
        this.spawned = false;        
    }

    void Update () {
        if (this.spawned) {
            return;
        }

        // Time accumulates only while no enemy exists and was zeroed at the last spawn. With
        // respawnTime 5, the next enemy appears 5 seconds after SpawnDied.
        elapsedTime += Time.deltaTime;
        if (firstTime || elapsedTime >= respawnTime) {
            // No spawnear si el jugador está cerca
            if (Vector3.Distance(this.transform.position, PlayerCharacter.instance.transform.position) <= MINIMUM_DISTANCE_TO_PLAYER) {
                // A blocked spawn restarts the whole wait instead of retrying next frame.
                elapsedTime = 0.0f;
                firstTime = false;
                return;
            }

            var enemy = (Enemy)Instantiate(enemyPrefab, this.transform.position, Quaternion.identity);
            enemy.spawner = this;
            elapsedTime = 0.0f;
            spawned = true;
            firstTime = false;
        }
    }

    void OnDrawGizmos() {
        // Corners lie on local z = -1 and go through TransformPoint, so the 2-unit square and its
        // diagonal follow the spawner's position, rotation and scale.
        Debug.DrawLine(this.transform.TransformPoint(new Vector3(-HALF_GIZMO_SIZE, HALF_GIZMO_SIZE, -HALF_GIZMO_SIZE)),
                       this.transform.TransformPoint(new Vector3(HALF_GIZMO_SIZE, HALF_GIZMO_SIZE, -HALF_GIZMO_SIZE)), Color.red); // top edge
        Debug.DrawLine(this.transform.TransformPoint(new Vector3(HALF_GIZMO_SIZE, HALF_GIZMO_SIZE, -HALF_GIZMO_SIZE)),
                       this.transform.TransformPoint(new Vector3(HALF_GIZMO_SIZE, -HALF_GIZMO_SIZE, -HALF_GIZMO_SIZE)), Color.red); // right edge
        Debug.DrawLine(this.transform.TransformPoint(new Vector3(HALF_GIZMO_SIZE, -HALF_GIZMO_SIZE, -HALF_GIZMO_SIZE)),
                       this.transform.TransformPoint(new Vector3(-HALF_GIZMO_SIZE, -HALF_GIZMO_SIZE, -HALF_GIZMO_SIZE)), Color.red); // bottom edge
        Debug.DrawLine(this.transform.TransformPoint(new Vector3(-HALF_GIZMO_SIZE, -HALF_GIZMO_SIZE, -HALF_GIZMO_SIZE)),
                       this.transform.TransformPoint(new Vector3(-HALF_GIZMO_SIZE, HALF_GIZMO_SIZE, -HALF_GIZMO_SIZE)), Color.red); // left edge
        Debug.DrawLine(this.transform.TransformPoint(new Vector3(-HALF_GIZMO_SIZE, HALF_GIZMO_SIZE, -HALF_GIZMO_SIZE)),
                       this.transform.TransformPoint(new Vector3(HALF_GIZMO_SIZE, -HALF_GIZMO_SIZE, -HALF_GIZMO_SIZE)), Color.red); // diagonal
    }
}
