/*
 * Marks a spot inside a Template's grid where one prefab is spawned, picked at random by weight
 * from a list. InstantiatePrefab filters by ground level and starting room. It shifts the new
 * object by half its box or render size, so an object centred on its pivot has its lower-left
 * corner on this spot. It records each instance so Clear can destroy it later. The parent Template
 * is cached by UpdateReferences and supplies visibility and cell size for the red gizmo outline.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Placeholder : MonoBehaviour {
	[Serializable]
	public class PrefabReference {
		public GameObject prefab;
		/// <summary>
		/// Relative weight: a chance of 0 means this entry is never picked, and if every chance is
		/// 0 then no entry is chosen and InstantiatePrefab throws.
		/// </summary>
		public int chance = 1;
	}

	public enum Condition {
		NONE,
		GROUND_LEVEL_ONLY,
		NON_GROUND_LEVEL_ONLY
	}

	public PrefabReference[] prefabs;
	public bool isEnemy;
	public Condition condition;

	private Template template;
	public bool align = true;

	/// <summary>
	/// Hidden from the Inspector but serialized, so the record of spawned objects is saved with the
	/// component and Clear can still find them.
	/// </summary>
	[HideInInspector]
	[SerializeField]
	private List<GameObject> instances = new List<GameObject>();

	private void Awake() {
		UpdateReferences();
	}

	public bool isVisible {
		get { return template == null ? false : template.isVisible; }
	}

	/// <summary>
	/// Needs a parent transform; template ends up null when that parent has no Template, which
	/// keeps isVisible false.
	/// </summary>
	public void UpdateReferences() {
		template = transform.parent.GetComponent<Template>();
	}

	public void Clear() {
		foreach(GameObject instance in instances) {
			// DestroyImmediate removes each object at once, which also works outside play mode.
			DestroyImmediate(instance);
		}
		instances.Clear();
	}

	public void InstantiatePrefab(Vector3 bottomLeftCorner, Transform parent, bool groundLevel, bool startingRoom) {
		if(prefabs == null) {
			throw new Exception("prefabs == null");
		}
		if(prefabs.Length == 0) {
			throw new Exception("prefabs.Length == 0");
		}
		// Returns before any pick when the level does not match the condition; NONE allows both
		// levels.
		if(groundLevel && condition == Condition.NON_GROUND_LEVEL_ONLY || !groundLevel && condition == Condition.GROUND_LEVEL_ONLY) {
			return;
		}
		// Weighted pick: with chances 1 and 3 the sum is 4, so random is 0 to 3; 0 selects the
		// first entry and 1, 2 or 3 select the second.
		int sum = 0;
		foreach(PrefabReference prefab in prefabs) {
			sum += prefab.chance;
		}
		int random = UnityEngine.Random.Range(0, sum);
		sum = 0;
		PrefabReference chosen = null;
		foreach(PrefabReference prefab in prefabs) {
			sum += prefab.chance;
			if(random < sum) {
				chosen = prefab;
				break;
			}
		}
		if(chosen == null) {
			throw new Exception("chosen == null");
		}
		// The random draw has already happened here, so an enemy placeholder in the starting room
		// uses up a random number without spawning anything.
		if(startingRoom && isEnemy) {
			return;
		}
		GameObject obj = (GameObject)Instantiate(chosen.prefab);
		Vector3 alignOffset = Vector3.zero;
		// Size is taken from a 3D box collider first, then a 2D box collider, then renderer
		// bounds; with none of these the offset stays zero.
		if(align) {
			if(obj.collider != null && obj.collider is BoxCollider) {
				Vector3 half = ((BoxCollider)obj.collider).size * 0.5f;
				alignOffset = new Vector3(half.x, half.y, 0);
			} else if(obj.collider2D != null && obj.collider2D is BoxCollider2D) {
				Vector2 half = ((BoxCollider2D)obj.collider2D).size * 0.5f;
				alignOffset = new Vector3(half.x, half.y, 0);
			} else if(obj.renderer != null) {
				Vector3 ext = obj.renderer.bounds.extents;
				alignOffset = new Vector3(ext.x, ext.y, 0);
			}
		}
		obj.transform.parent = parent;
		// Room corner plus this placeholder's offset inside its Template plus the alignment
		// offset; localPosition is relative to the Template.
		obj.transform.position = bottomLeftCorner + transform.localPosition + alignOffset;
		instances.Add(obj);
	}

	public void UpdateGizmos(bool updateUpwardHierarchy) {
		UpdateReferences();
	}

	/// <summary>
	/// Outlines one Template cell in red, starting from this placeholder's pivot, plus one
	/// diagonal.
	/// </summary>
	private void OnDrawGizmos() {
		if(!isVisible) {
			return;
		}
		Debug.DrawLine(transform.TransformPoint(new Vector3(0, template.cellHeight, 0)), transform.TransformPoint(new Vector3(template.cellWidth, template.cellHeight, 0)), Color.red);
		Debug.DrawLine(transform.TransformPoint(new Vector3(template.cellWidth, template.cellHeight, 0)), transform.TransformPoint(new Vector3(template.cellWidth, 0, 0)), Color.red);
		Debug.DrawLine(transform.TransformPoint(new Vector3(template.cellWidth, 0, 0)), transform.TransformPoint(new Vector3(0, 0, 0)), Color.red);
		Debug.DrawLine(transform.TransformPoint(new Vector3(0, 0, 0)), transform.TransformPoint(new Vector3(0, template.cellHeight, 0)), Color.red);
		Debug.DrawLine(transform.TransformPoint(new Vector3(0, template.cellHeight, 0)), transform.TransformPoint(new Vector3(template.cellWidth, 0, 0)), Color.red);
	}
}
