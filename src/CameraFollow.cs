/*
 * Moves the camera a fraction of the way toward a point above and behind the target each frame,
 * keeps it above minimumHeight, and shifts the scene fog by the camera's z movement so fog stays
 * at a fixed distance from the camera.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {
	[SerializeField] protected float     minimumHeight;
	[SerializeField] protected Transform target;
	[SerializeField] protected float     height     = 1.0f;
	[SerializeField] protected float     springiness = 2.0f;
	[SerializeField] protected float     distance   = 12.5f;
	
	public float GetHeight() {
		return height;
	}
	
	public void SetHeight(float height) {
		this.height = height;
	}
	
	public float GetDistance() {
		return distance;
	}
	
	public void SetDistance(float distance) {
		this.distance = distance;
	}

	public Transform GetTarget() {
		return target;
	}

	public void SetTarget(Transform target) {
		this.target = target;
	}
	
	protected virtual void LateUpdate() {
		Vector3 wantedPosition = target.position + new Vector3(0, height, -distance);
		
		var oldPosition = transform.position;
		// With springiness 2 and a 0.02 s frame, the camera closes 4% of the remaining gap this
		// frame.
		var newPosition = Vector3.Lerp(oldPosition, wantedPosition, Time.deltaTime * springiness);
		
		// Fog start and end move opposite to the z change, keeping their distance from the camera;
		// the height clamp below changes only y and so does not affect this.
		float transformDelta = newPosition.z - oldPosition.z;
		RenderSettings.fogStartDistance -= transformDelta;
		RenderSettings.fogEndDistance -= transformDelta;
		
		newPosition.y = Mathf.Max(minimumHeight, newPosition.y);
		transform.position = newPosition;
	}
}
