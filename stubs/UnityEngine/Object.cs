// Stand-in for the Unity engine (not Unity itself): objects, components, Instantiate, Destroy and
// messages, with only the members that the scripts and the host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// No == operator is defined here, so a destroyed object never compares equal to null as it
	/// does in Unity; only the destroyed flag marks it.
	/// </summary>
	public class Object {
		public string name;
		internal bool destroyed;

		/// <summary>Clones the whole tree of original into the level and points every field of a
		/// copied component that referred inside the tree at its copy.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject copy = Copy(source, copies);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Object o in copies.Values)
				for (Type t = o.GetType(); t != null; t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						Object inner;
						if (f.GetValue(o) is Object old && copies.TryGetValue(old, out inner)) f.SetValue(o, inner);
					}
			return copies[original];
		}

		static GameObject Copy(GameObject source, Dictionary<Object, Object> copies) {
			GameObject copy = new GameObject(source.name) { active = source.active, tag = source.tag };
			copies[source] = copy;
			copy.components.Clear();
			foreach (Component c in source.components) {
				Component k = (Component)c.MemberwiseClone();
				k.gameObject = copy;
				k.awoken = k.started = false;
				copy.components.Add(k);
				copies[c] = k;
			}
			copy.transform.children = new List<Transform>();
			copy.transform.parent = null;
			foreach (Transform child in source.transform.children)
				Copy(child.gameObject, copies).transform.parent = copy.transform;
			return copy;
		}

		/// <summary>Takes the object out at once; it leaves the level at the end of the frame.</summary>
		public static void Destroy(Object obj) {
			obj.destroyed = true;
			Engine.doomed.Add(obj);
		}
	}

	public class GameObject : Object {
		public bool active = true;
		public string tag = "Untagged";
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			AddComponent(typeof(Transform));
			Engine.level.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public Rigidbody rigidbody { get { return (Rigidbody)GetComponent(typeof(Rigidbody)); } }
		public Renderer renderer { get { return (Renderer)GetComponent(typeof(Renderer)); } }
		public Collider collider { get { return (Collider)GetComponent(typeof(Collider)); } }
		public AudioSource audio { get { return (AudioSource)GetComponent(typeof(AudioSource)); } }
		public ParticleEmitter particleEmitter { get { return (ParticleEmitter)GetComponent(typeof(ParticleEmitter)); } }

		public Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public Component GetComponent(Type type) {
			// This stub skips a component passed to Destroy at once, while Unity's GetComponent
			// still returns it until the end of that frame.
			return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
		}

		public void SetActiveRecursively(bool state) {
			foreach (GameObject g in Engine.Down(this)) g.active = state;
		}

		public static GameObject Find(string name) {
			return Engine.Live().FirstOrDefault(g => g.name == name);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Engine.Live().Where(g => g.tag == tag).ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		internal bool awoken, started;

		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return gameObject.collider; } }
		public AudioSource audio { get { return gameObject.audio; } }

		public Component GetComponent(Type type) {
			return gameObject.GetComponent(type);
		}

		public Component GetComponentInChildren(Type type) {
			return Engine.Down(gameObject).Select(g => g.GetComponent(type)).FirstOrDefault(c => c != null);
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			Engine.Send(new[] { gameObject }, methodName, value, options);
		}

		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) {
			List<GameObject> line = new List<GameObject>();
			for (Transform t = transform; t != null; t = t.parent) line.Add(t.gameObject);
			Engine.Send(line, methodName, value, options);
		}

		public void BroadcastMessage(string methodName, SendMessageOptions options) {
			Engine.Send(Engine.Down(gameObject), methodName, null, options);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public void StartCoroutine(IEnumerator routine) {
			Engine.Resume(new Engine.Routine { owner = this, steps = routine });
		}

		public void Invoke(string methodName, float time) {
			InvokeRepeating(methodName, time, 0);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			StartCoroutine(Later(methodName, time, repeatRate));
		}

		IEnumerator Later(string methodName, float time, float repeatRate) {
			yield return new WaitForSeconds(time);
			do {
				Engine.Call(this, methodName);
				yield return new WaitForSeconds(repeatRate);
			} while (repeatRate > 0);
		}

		/// <summary>
		/// A null message throws here on ToString, whereas Unity's print logs it.
		/// </summary>
		public static void print(object message) {
			Engine.log.Add(message.ToString());
		}
	}

	/// <summary>position is the parent's position plus localPosition; rotation and scale are not
	/// inherited.</summary>
	public class Transform : Component {
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;
		internal List<Transform> children = new List<Transform>();
		Transform up;

		public Transform parent {
			get { return up; }
			set {
				if (up != null) up.children.Remove(this);
				up = value;
				if (value != null) value.children.Add(this);
			}
		}

		public Vector3 position {
			get { return up == null ? localPosition : up.position + localPosition; }
			set { localPosition = up == null ? value : value - up.position; }
		}

		public Vector3 forward {
			get { return rotation * Vector3.forward; }
			set {
				// The shortest turn from +z onto value.
				float length = (float)Math.Sqrt(value.x * value.x + value.y * value.y + value.z * value.z);
				Quaternion q = new Quaternion(-value.y, value.x, 0, length + value.z);
				float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.w * q.w);
				rotation = new Quaternion(q.x / n, q.y / n, 0, q.w / n);
			}
		}

		public void Translate(Vector3 translation) {
			position += translation;
		}

		public void Translate(float x, float y, float z) {
			Translate(new Vector3(x, y, z));
		}

		public void Rotate(Vector3 axis, float angle) {
			rotation = rotation * Quaternion.AngleAxis(angle, axis);
		}
	}
}
