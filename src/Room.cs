/*
 * A room spans a 3 by 3 grid of SIDE-sized cells, and data holds one byte per cell in row-major
 * order; nonzero cells are occupied. UpdateReferences collects child Templates and splits them
 * into indoor and outdoor lists, and FindTemplate picks from these at random. UpdateGizmos
 * rebuilds the green outline of occupied cells, drawing row 0 at the top, and then refreshes every
 * child Template. OnDrawGizmos draws nothing until UpdateGizmos has filled the lines.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Room : MonoBehaviour {
	public const float SIDE = 6;
	public const float HALF_SIDE = SIDE * 0.5f;
	public const float DEPTH = 3;
	public const float HALF_DEPTH = DEPTH * 0.5f;
	public const float THICKNESS = 0.25f;
	public const int GRID_WIDTH = 3;
	public const int GRID_HEIGHT = 3;

	/// <summary>
	/// Needs at least GRID_WIDTH * GRID_HEIGHT = 9 entries, indexed as row * 3 + column.
	/// </summary>
	public byte[] data;

	private bool _drawGizmos;
	[SerializeField]
	private List<Line> lines;
	private Template[] templates;
	private List<Template> indoorTemplates;
	private List<Template> outdoorTemplates;

	private void Awake() {
		UpdateReferences();
	}

	public bool drawGizmos {
		get { return _drawGizmos; }
		set { _drawGizmos = value; }
	}

	public void Clear() {
		foreach(Template template in templates) {
			template.Clear();
		}
	}

	public void UpdateReferences() {
		templates = gameObject.GetComponentsInChildren<Template>();
		if(templates != null) {
			// Both lists are rebuilt rather than appended to, so repeated calls do not duplicate
			// templates.
			indoorTemplates = new List<Template>();
			outdoorTemplates = new List<Template>();
			foreach(Template template in templates) {
				if(template.indoor) {
					indoorTemplates.Add(template);
				} else {
					outdoorTemplates.Add(template);
				}
				template.UpdateReferences();
			}
		}
	}

	public Template FindTemplate(bool indoor) {
		// Throws unless both an indoor and an outdoor template exist, even when only one kind is
		// asked for.
		if(templates == null || templates.Length == 0 || indoorTemplates == null || indoorTemplates.Count == 0 || outdoorTemplates == null || outdoorTemplates.Count == 0) {
			throw new Exception("templates == null || templates.Length == 0 || indoorTemplates == null || indoorTemplates.Count == 0 || outdoorTemplates == null || outdoorTemplates.Count == 0");
		}
		if(indoor) {
			return indoorTemplates[UnityEngine.Random.Range(0, indoorTemplates.Count)];
		} else {
			return outdoorTemplates[UnityEngine.Random.Range(0, outdoorTemplates.Count)];
		}
	}

	public void UpdateGizmos(bool updateUpwardHierarchy) {
		UpdateReferences();
		lines = new List<Line>();
		for(int j = 0; j < GRID_HEIGHT; j++) {
			int k = j * GRID_WIDTH;
			for(int i = 0; i < GRID_WIDTH; i++) {
				if(data[k + i] == 0) {
					continue;
				}
				// w flips the row index: with 3 rows, j = 0 gives w = 2, so that cell spans y from
				// 12 to 18.
				int w = GRID_HEIGHT - j - 1;

				// An edge is added where the neighbour is empty or the grid ends, so walls between
				// two occupied cells are not drawn.
				bool left = i == 0 ? true : (data[k + i - 1] == 0);
				bool right = i == GRID_WIDTH - 1 ? true : (data[k + i + 1] == 0);
				// Row j + 1 is drawn below this cell, so up adds the lower edge a-b; likewise down
				// adds the upper edge c-d.
				bool up = j == GRID_HEIGHT - 1 ? true : (data[(j + 1) * GRID_WIDTH + i] == 0);
				bool down = j == 0 ? true : (data[(j - 1) * GRID_WIDTH + i] == 0);
				float left_x = i * SIDE;
				float left_y = w * SIDE;
				float right_x = (i + 1) * SIDE;
				float right_y = (w + 1) * SIDE;
				Vector3 a = new Vector3(left_x, left_y, 0);
				Vector3 b = new Vector3(right_x, left_y, 0);
				Vector3 c = new Vector3(right_x, right_y, 0);
				Vector3 d = new Vector3(left_x, right_y, 0);
				if(left) {
					lines.Add(new Line(a, d));
				}
				if(right) {
					lines.Add(new Line(b, c));
				}
				if(up) {
					lines.Add(new Line(a, b));
				}
				if(down) {
					lines.Add(new Line(c, d));
				}
			}
		}
		// Passes false so the Templates do not call back up into this method.
		if(templates != null) {
			foreach(Template template in templates) {
				template.UpdateGizmos(false);
			}
		}
	}

	/// <summary>
	/// Lines are stored in room-local space; TransformPoint applies the room's position, rotation
	/// and scale.
	/// </summary>
	private void OnDrawGizmos() {
		if(!_drawGizmos) {
			return;
		}
		if(lines == null) {
			return;
		}
		foreach(Line line in lines) {
			Debug.DrawLine(transform.TransformPoint(line.start), transform.TransformPoint(line.end), Color.green);
		}
	}
}
