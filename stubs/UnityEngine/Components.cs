// Stand-in for the Unity engine (not Unity itself): the built-in components. There is no sound card
// and no renderer: sounds go to the log, and art is only names and sizes.
using System;
using System.Linq;

namespace UnityEngine {
	public class Rigidbody : Component {
		internal float mass = 1;
		public float drag;
		internal Vector3 velocity, force;

		public void AddForce(Vector3 force) {
			this.force += force;
		}
	}

	/// <summary>An axis-aligned box of size, centred on its object.</summary>
	public class Collider : Component {
		public Vector3 size = Vector3.one;

		/// <summary>The ray runs along +z, as the orthographic camera casts it.</summary>
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) {
			hitInfo = new RaycastHit();
			Vector3 p = transform.position;
			return Math.Abs(ray.origin.x - p.x) <= size.x / 2 && Math.Abs(ray.origin.y - p.y) <= size.y / 2
				&& p.z - size.z / 2 - ray.origin.z <= distance && p.z + size.z / 2 >= ray.origin.z;
		}
	}

	public class Collision {
		public GameObject gameObject;
	}

	public struct Ray {
		public Vector3 origin;
	}

	public struct RaycastHit {
	}

	/// <summary>Its box is its object's localScale around its position.</summary>
	public class Renderer : Component {
		public Material material;
		internal bool seen;
		public Material sharedMaterial { get { return material; } }
	}

	public class Material {
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
	}

	public class Texture : Object {
		public int width, height;
	}

	public class MeshFilter : Component {
		public Mesh sharedMesh;
	}

	public class Mesh {
		public Bounds bounds;
	}

	public struct Bounds {
		public Vector3 extents;
	}

	/// <summary>An orthographic camera: orthographicSize is half the view's height.</summary>
	public class Camera : Behaviour {
		public float orthographicSize = 5;

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public static Camera main {
			get {
				GameObject g = Engine.Live().FirstOrDefault(o => o.tag == "MainCamera");
				return g == null ? null : (Camera)g.GetComponent(typeof(Camera));
			}
		}

		public static Camera mainCamera { get { return main; } }

		public Vector3 ViewportToWorldPoint(Vector3 position) {
			return transform.position + new Vector3((position.x - 0.5f) * 2 * orthographicSize * aspect, (position.y - 0.5f) * 2 * orthographicSize, position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 d = position - transform.position;
			return new Vector3((d.x / (2 * orthographicSize * aspect) + 0.5f) * Screen.width, (d.y / (2 * orthographicSize) + 0.5f) * Screen.height, d.z);
		}

		public Ray ScreenPointToRay(Vector3 position) {
			return new Ray { origin = ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, 0)) };
		}
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public float volume = 1;

		public void PlayOneShot(AudioClip clip) {
			Engine.log.Add("sound: " + clip.name);
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) {
			Engine.log.Add("sound: " + clip.name);
		}
	}

	/// <summary>While emit is on, its particles hit the bodies inside a box of size around it.</summary>
	public class ParticleEmitter : Component {
		public bool emit;
		public Vector3 size;
	}
}
