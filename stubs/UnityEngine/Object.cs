// Plain stand-in for the Unity engine: objects, components, the transform hierarchy and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		[NonSerialized] internal bool destroyed;
		[NonSerialized] internal bool pendingDestroy;

		public string name { get; set; }

		/// <summary>
		/// A destroyed object equals null, as in the engine.
		/// </summary>
		public static bool operator ==(Object a, Object b) {
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : (object)a == (object)b;
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return o != null; }

		public static Object Instantiate(Object original) {
			return Copy(original, null, Quaternion.identity);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			return Copy(original, position, rotation);
		}

		/// <summary>
		/// Removed at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj) {
			if ((object)obj != null && !obj.pendingDestroy) {
				obj.pendingDestroy = true;
				Engine.destroyQueue.Add(obj);
			}
		}

		public static void DestroyImmediate(Object obj) {
			Engine.Remove(obj);
		}

		/// <summary>
		/// Copies the whole GameObject of original, points references into it at the copies, wakes
		/// the copy and returns the copy of original.
		/// </summary>
		static Object Copy(Object original, Vector3? position, Quaternion rotation) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = CopyTree(source, null, map);
			root.name = source.name + "(Clone)";
			if (position != null) {
				root.transform.localPosition = position.Value;
				root.transform.localRotation = rotation;
			}
			foreach (KeyValuePair<Object, Object> pair in map) {
				if (pair.Key is Component && !(pair.Key is Transform)) {
					CopyFields(pair.Key, pair.Value, map);
				}
			}
			Engine.Awaken(root);
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map) {
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.activeSelf = source.activeSelf;
			Transform t = copy.transform;
			t.SetParent(parent);
			t.localPosition = source.transform.localPosition;
			t.localRotation = source.transform.localRotation;
			t.localScale = source.transform.localScale;
			map[source] = copy;
			map[source.transform] = t;
			foreach (Component component in source.components) {
				if (!(component is Transform)) {
					map[component] = copy.Add(component.GetType());
				}
			}
			foreach (Transform child in source.transform.children) {
				CopyTree(child.gameObject, t, map);
			}
			return copy;
		}

		/// <summary>
		/// Scripts keep their public and [SerializeField] fields; the engine's own components keep
		/// all but their [NonSerialized] state.
		/// </summary>
		static void CopyFields(Object source, Object copy, Dictionary<Object, Object> map) {
			for (Type type = source.GetType(); type != typeof(Component); type = type.BaseType) {
				bool engine = type.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if ((field.Attributes & FieldAttributes.NotSerialized) != 0 || !engine && !field.IsPublic && !field.IsDefined(typeof(SerializeField), false)) {
						continue;
					}
					field.SetValue(copy, CopyValue(field.GetValue(source), map));
				}
			}
		}

		static object CopyValue(object value, Dictionary<Object, Object> map) {
			Object obj = value as Object;
			Object mapped;
			if ((object)obj != null) {
				return map.TryGetValue(obj, out mapped) ? mapped : obj;
			}
			if (value is Array) {
				Array array = (Array)((Array)value).Clone();
				for (int i = 0; i < array.Length; i++) {
					array.SetValue(CopyValue(array.GetValue(i), map), i);
				}
				return array;
			}
			if (value is IList) {
				IList list = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in (IList)value) {
					list.Add(CopyValue(item, map));
				}
				return list;
			}
			if (value is IDictionary) {
				return Activator.CreateInstance(value.GetType(), value);
			}
			return value;
		}
	}

	public enum SendMessageOptions {
		RequireReceiver,
		DontRequireReceiver
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		/// <summary>
		/// False for a prefab: kept out of the scene, it gets no messages and physics does not see it.
		/// </summary>
		internal bool inScene = true;

		public string tag = "Untagged";
		public int layer;

		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public Transform transform { get; private set; }
		public bool activeSelf { get; internal set; } = true;

		internal bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Marked by Destroy, itself or through a parent.
		/// </summary>
		internal bool marked {
			get { return pendingDestroy || destroyed || transform.parent != null && transform.parent.gameObject.marked; }
		}

		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		/// <summary>
		/// An object first activated runs Awake on what it holds.
		/// </summary>
		public void SetActive(bool value) {
			activeSelf = value;
			Engine.Awaken(this);
		}

		public T AddComponent<T>() where T : Component {
			T component = (T)Add(typeof(T));
			Engine.Awaken(this);
			return component;
		}

		internal Component Add(Type type) {
			Component component = (Component)Activator.CreateInstance(type, true);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component {
			foreach (Component component in components) {
				if (component is T) {
					return (T)component;
				}
			}
			return null;
		}

		public T GetComponentInChildren<T>() where T : Component {
			T[] found = GetComponentsInChildren<T>();
			return found.Length > 0 ? found[0] : null;
		}

		/// <summary>
		/// This object's first, then its children's, depth first; inactive objects are left out.
		/// </summary>
		public T[] GetComponentsInChildren<T>() where T : Component {
			List<T> found = new List<T>();
			Collect(found);
			return found.ToArray();
		}

		void Collect<T>(List<T> found) where T : Component {
			if (!activeSelf) {
				return;
			}
			foreach (Component component in components) {
				if (component is T) {
					found.Add((T)component);
				}
			}
			foreach (Transform child in transform.children) {
				child.gameObject.Collect(found);
			}
		}

		/// <summary>
		/// Calls the method on every script of this object.
		/// </summary>
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			if (!activeInHierarchy) {
				return;
			}
			bool received = false;
			foreach (Component component in components.ToArray()) {
				if (component is MonoBehaviour && Engine.Call(component, methodName, value)) {
					received = true;
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver) {
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Rigidbody2D rigidbody2D { get { return gameObject.rigidbody2D; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		[NonSerialized] internal bool awoken;
		[NonSerialized] internal bool started;

		/// <summary>
		/// Runs the routine to its first yield now; it resumes after the next frame's Update, or
		/// once a WaitForSeconds has passed.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) {
			Engine.StartCoroutine(this, routine);
		}
	}

	public sealed class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// World values compose through the parents: a parent's position, rotation and scale (an x
	/// scale of -1 mirrors the children) apply to each child.
	/// </summary>
	public sealed class Transform : Component {
		internal List<Transform> children = new List<Transform>();
		Transform _parent;

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		/// <summary>
		/// Setting it keeps the world position, rotation and scale.
		/// </summary>
		public Transform parent {
			get { return _parent; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				Vector3 s = lossyScale;
				SetParent(value);
				position = p;
				rotation = r;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				localScale = new Vector3(s.x / ps.x, s.y / ps.y, s.z / ps.z);
			}
		}

		internal void SetParent(Transform value) {
			if (_parent != null) {
				_parent.children.Remove(this);
			}
			_parent = value;
			if (value != null) {
				value.children.Add(this);
			}
		}

		internal Vector3 lossyScale {
			get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); }
		}

		public Vector3 position {
			get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
			set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : _parent.rotation.inverse * value; }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformPoint(Vector3 point) {
			Vector3 p = localPosition + localRotation * Vector3.Scale(localScale, point);
			return _parent == null ? p : _parent.TransformPoint(p);
		}

		internal Vector3 InverseTransformPoint(Vector3 point) {
			Vector3 p = _parent == null ? point : _parent.InverseTransformPoint(point);
			p = localRotation.inverse * (p - localPosition);
			return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
		}

		/// <summary>
		/// The direct child of that name, or null.
		/// </summary>
		public Transform Find(string name) {
			foreach (Transform child in children) {
				if (child.gameObject.name == name) {
					return child;
				}
			}
			return null;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute {
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute {
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute {
		public RequireComponent(Type type) {
		}
	}

	public sealed class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) {
		}
	}
}
