// Plain stand-in for the Unity engine: animators, renderers, sound, camera, fog and meshes. Nothing
// is drawn or heard; each sound played is written out.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>
	/// In place of a controller asset, the host gives transitions: while a parameter has a value,
	/// a layer is in a state, else in defaultState; a state's event sends a message to this object
	/// once the state has played that long.
	/// </summary>
	public class Animator : Behaviour {
		public float speed = 1;
		public string defaultState = "Idle";
		Dictionary<string, float> parameters = new Dictionary<string, float>();
		Dictionary<int, string> states = new Dictionary<int, string>();
		Dictionary<int, float> played = new Dictionary<int, float>();
		List<(string parameter, float value, string state, int layer)> transitions = new List<(string, float, string, int)>();
		List<(string state, float time, string message)> events = new List<(string, float, string)>();

		public void AddTransition(string parameter, float value, string state, int layer = 0) {
			transitions.Add((parameter, value, state, layer));
		}

		public void AddEvent(string state, float time, string message) {
			events.Add((state, time, message));
		}

		public void SetBool(string name, bool value) { parameters[name] = value ? 1 : 0; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public bool GetBool(string name) { return GetFloat(name) != 0; }
		public int GetInteger(string name) { return (int)GetFloat(name); }

		public float GetFloat(string name) {
			float value;
			parameters.TryGetValue(name, out value);
			return value;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) {
			string state;
			return new AnimatorStateInfo { name = states.TryGetValue(layer, out state) ? state : defaultState };
		}

		internal void Step(float deltaTime) {
			HashSet<int> layers = new HashSet<int> { 0 };
			foreach (var transition in transitions) {
				layers.Add(transition.layer);
			}
			foreach (int layer in layers) {
				string state = defaultState;
				foreach (var transition in transitions) {
					if (transition.layer == layer && GetFloat(transition.parameter) == transition.value) {
						state = transition.state;
						break;
					}
				}
				float before;
				if (!GetCurrentAnimatorStateInfo(layer).IsName(state) || !played.TryGetValue(layer, out before)) {
					states[layer] = state;
					before = 0;
				}
				played[layer] = before + deltaTime;
				foreach (var e in events) {
					if (e.state == state && before < e.time && e.time <= before + deltaTime) {
						gameObject.SendMessage(e.message, null, SendMessageOptions.DontRequireReceiver);
					}
				}
			}
		}
	}

	public struct AnimatorStateInfo {
		internal string name;

		public bool IsName(string name) {
			return this.name == name;
		}
	}

	/// <summary>
	/// A blank sprite of one unit, scaled by its transform.
	/// </summary>
	public class Renderer : Component {
		public bool castShadows;
		public bool receiveShadows;

		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}

	public class SpriteRenderer : Renderer {
	}

	/// <summary>
	/// Plays for length seconds of scene time.
	/// </summary>
	public class AudioSource : Behaviour {
		public float length = 0.5f;
		[NonSerialized] float end = -1;

		public bool isPlaying { get { return Time.time < end; } }

		public void Play() {
			end = Time.time + length;
			Console.WriteLine("[sound] " + gameObject.name);
		}
	}

	/// <summary>
	/// A perspective camera looking along its forward axis.
	/// </summary>
	public class Camera : Behaviour {
		public float fieldOfView = 60;
		public int pixelWidth = 800;
		public int pixelHeight = 600;

		/// <summary>
		/// The first enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main {
			get {
				foreach (Camera camera in Engine.Live<Camera>()) {
					if (camera.enabled && camera.tag == "MainCamera") {
						return camera;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// The screen point in pixels, at z units in front of the camera.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) {
			float halfHeight = (float)Math.Tan(fieldOfView * Math.PI / 360) * position.z;
			float halfWidth = halfHeight * pixelWidth / pixelHeight;
			Vector3 local = new Vector3((position.x / pixelWidth * 2 - 1) * halfWidth, (position.y / pixelHeight * 2 - 1) * halfHeight, position.z);
			return transform.position + transform.rotation * local;
		}
	}

	public static class RenderSettings {
		public static float fogStartDistance;
		public static float fogEndDistance;
	}

	public class Mesh : Object {
		public Vector3[] vertices;
		public int[] triangles;
		public Vector3[] normals;
		public Vector2[] uv;
	}
}
