using UnityEngine;

/// <summary>
/// Builds the level from random room prefabs, row by row from the bottom left, and places the saloon
/// on the floor of the last room of the ground row.
/// </summary>
public class Level : MonoBehaviour {
	private static Level _instance = null;
	public static Level instance { get { return _instance; } }

	public Room[] roomPrefabs;
	public int roomsPerRow;
	public int rows;
	public GameObject saloonPrefab;

	private GameObject _saloon;

	public Vector3 saloonPosition {
		get {
			return _saloon.transform.position;
		}
	}

	private void Awake() {
		_instance = this;
	}

	private void Start() {
		for (int y = 0; y < rows; y++) {
			for (int x = 0; x < roomsPerRow; x++) {
				Vector3 corner = transform.position + new Vector3(x * Room.GRID_WIDTH * Room.SIDE, y * Room.GRID_HEIGHT * Room.SIDE, 0);
				Room room = (Room)Instantiate(roomPrefabs[Random.Range(0, roomPrefabs.Length)], corner, Quaternion.identity);
				room.transform.parent = transform;
				// Each room draws indoor or outdoor at random; the ground row and the starting room
				// decide what its placeholders may spawn.
				room.FindTemplate(Random.Range(0, 2) == 0).InstantiateAllPrefabs(corner, transform, y == 0, x == 0 && y == 0);
			}
		}
		// The middle of the bottom edge of the last room of the ground row.
		Vector3 floor = transform.position + new Vector3((roomsPerRow - 0.5f) * Room.GRID_WIDTH * Room.SIDE, 0, 0);
		_saloon = (GameObject)Instantiate(saloonPrefab, floor, Quaternion.identity);
		_saloon.transform.parent = transform;
	}
}
