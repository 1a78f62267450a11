/*
 * A pair of points that Room and Template draw as gizmo segments.
 */
using UnityEngine;

public struct Line {
	public Vector3 start;
	public Vector3 end;

	public Line(Vector3 start, Vector3 end) {
		this.start = start;
		this.end = end;
	}
}
