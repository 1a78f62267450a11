/*
 * A layout variant for a Room that divides each SIDE-sized room cell into gridWidth by gridHeight
 * sub-cells where Placeholders sit. UpdateReferences requires a Room parent and refreshes every
 * child Placeholder. InstantiateAllPrefabs then asks each Placeholder to spawn its prefab.
 * UpdateGizmos rebuilds the blue sub-cell grid over the Room's occupied cells, drawn only when
 * both the Room and this Template have gizmos enabled.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Template : MonoBehaviour {
	public bool drawGizmos;
	public int gridWidth;
	public int gridHeight;
	public bool indoor;
	private Room room;
	private Placeholder[] placeholders;
	private List<Line> lines;

	public bool isVisible {
		get { return room == null ? false : room.drawGizmos && drawGizmos; }
	}

	public float cellWidth {
		// With gridWidth 3 a cell is 6 / 3 = 2 units wide; a gridWidth of 0 gives infinity.
		get { return Room.SIDE / gridWidth; }
	}

	public float cellHeight {
		get { return Room.SIDE / gridHeight; }
	}

	private void Awake() {
		UpdateReferences();
	}

	public void UpdateReferences() {
		// Assigns room inside the test; a parent without a Room throws, and having no parent at
		// all fails earlier with a NullReferenceException.
		if((room = transform.parent.GetComponent<Room>()) == null) {
			throw new Exception("template must be child of a room");
		}
		placeholders = gameObject.GetComponentsInChildren<Placeholder>();
		if(placeholders != null) {
			foreach(Placeholder placeholder in placeholders) {
				placeholder.UpdateReferences();
			}
		}
	}

	public void UpdateGizmos(bool updateUpwardHierarchy) {
		UpdateReferences();
		// With true, this first refreshes the Room, which calls back here with false; that inner
		// call redraws the placeholders, while the outer call skips them.
		if(room != null && updateUpwardHierarchy) {
			room.UpdateGizmos(true);
		}
		lines = new List<Line>();
		float cell_width = Room.SIDE / gridWidth;
		float cell_height = Room.SIDE / gridHeight;
		for(int j = 0; j < Room.GRID_HEIGHT; j++) {
			int k = j * Room.GRID_WIDTH;
			// Rows are flipped as in Room, so j = 0 maps to the top band, y from 12 to 18.
			float rowCornerY = (Room.GRID_HEIGHT - j - 1) * Room.SIDE;
			for(int i = 0; i < Room.GRID_WIDTH; i++) {
				if(room.data[k + i] == 0) {
					continue;
				}
				float columnCornerX = i * Room.SIDE;
				// Each occupied room cell gets gridWidth * gridHeight boxes of four lines;
				// neighbouring boxes draw their shared edges twice.
				for(int l = 0; l < gridHeight; l++) {
					for(int m = 0; m < gridWidth; m++) {
						float minX = columnCornerX + m * cell_width;
						float minY = rowCornerY + l * cell_height;
						float maxX = columnCornerX + (m + 1) * cell_width;
						float maxY = rowCornerY + (l + 1) * cell_height;
						Vector3 a = new Vector3(minX, minY, 0);
						Vector3 b = new Vector3(maxX, minY, 0);
						Vector3 c = new Vector3(maxX, maxY, 0);
						Vector3 d = new Vector3(minX, maxY, 0);
						lines.Add(new Line(a, d));
						lines.Add(new Line(b, c));
						lines.Add(new Line(a, b));
						lines.Add(new Line(c, d));
					}
				}
			}
		}
		if(updateUpwardHierarchy || placeholders == null) {
			return;
		}
		foreach(Placeholder placeholder in placeholders) {
			placeholder.UpdateGizmos(false);
		}
	}

	public void AlignToGrid() {
		float cell_width = Room.SIDE / gridWidth;
		float cell_height = Room.SIDE / gridHeight;
		foreach(Placeholder placeholder in placeholders) {
			Vector3 local = placeholder.transform.localPosition;
			// Snaps to the nearest multiple of the cell size: with cells of 2, x = 2.9 gives
			// round(1.45) = 1, so 2.
			local.x = Mathf.RoundToInt(local.x / cell_width) * cell_width;
			local.y = Mathf.RoundToInt(local.y / cell_height) * cell_height;
			placeholder.transform.localPosition = local;
		}
	}

	public void Clear() {
		if(placeholders != null) {
			foreach(Placeholder placeholder in placeholders) {
				placeholder.Clear();
			}
		}
	}

	private void Validate() {
	}

	public void InstantiateAllPrefabs(Vector3 bottomLeftCorner, Transform parent, bool groundLevel, bool startingRoom) {
		Validate();
		// placeholders is filled only by UpdateReferences, so Awake or an explicit
		// UpdateReferences call must run first.
		foreach(Placeholder placeholder in placeholders) {
			placeholder.InstantiatePrefab(bottomLeftCorner, parent, groundLevel, startingRoom);
		}
	}

	private void OnDrawGizmos() {
		if(!isVisible) {
			return;
		}
		if(lines == null) {
			return;
		}
		foreach(Line line in lines) {
			Debug.DrawLine(transform.TransformPoint(line.start), transform.TransformPoint(line.end), Color.blue);
		}
	}
}
