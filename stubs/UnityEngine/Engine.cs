// Stand-in for the Unity engine (not Unity itself): the level, the frame loop with the scripts'
// lifecycle, coroutines, box physics and the log that stands in for sound, Game Center and the console.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public static List<GameObject> level = new List<GameObject>();
		public static List<string> log = new List<string>();
		/// <summary>Builds level n; the host sets it.</summary>
		public static Action<int> build;
		internal static List<Object> doomed = new List<Object>();
		internal static int nextLevel = -1;
		static List<Routine> routines = new List<Routine>();
		static HashSet<(GameObject, GameObject)> contacts = new HashSet<(GameObject, GameObject)>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static float fixedTime;
		static int frame;

		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float at;
			public int frame;
		}

		public static void Load(int n) {
			// Old objects are only marked destroyed: no OnDisable or OnDestroy runs, though Unity
			// calls them when a scene unloads.
			foreach (GameObject g in level) g.destroyed = true;
			level.Clear();
			doomed.Clear();
			routines.Clear();
			contacts.Clear();
			Application.loadedLevel = n;
			build(n);
			Begin();
		}

		public static List<GameObject> Live() {
			return level.Where(g => g.active && !g.destroyed).ToList();
		}

		public static IEnumerable<GameObject> Down(GameObject g) {
			return new[] { g }.Concat(g.transform.children.ToList().SelectMany(c => Down(c.gameObject)));
		}

		/// <summary>One frame of 1/30 s, scaled by Time.timeScale.</summary>
		public static void Frame() {
			frame++;
			// Every frame is exactly 1/30 s of game time times timeScale, whereas Unity's
			// deltaTime follows the real time each frame took.
			Time.deltaTime = Time.timeScale / 30;
			Time.time += Time.deltaTime;
			Begin();
			for (fixedTime += Time.deltaTime; fixedTime >= 0.02f; fixedTime -= 0.02f) {
				Each("FixedUpdate");
				Step(0.02f);
			}
			Each("Update");
			foreach (Routine r in routines.ToList())
				if (r.owner.gameObject.destroyed) routines.Remove(r);
				else if (r.at < 0 ? r.frame < frame : Time.time >= r.at) {
					routines.Remove(r);
					Resume(r);
				}
			Each("LateUpdate");
			Camera view = Camera.main;
			if (view != null) {
				Vector3 size = new Vector3(view.orthographicSize * view.aspect * 2, view.orthographicSize * 2, 1e9f);
				foreach (GameObject g in Live()) {
					Renderer r = g.renderer;
					if (r == null) continue;
					bool seen = Overlap(view.transform.position, size, g.transform.position, g.transform.localScale + new Vector3(0, 0, 1e9f), 0);
					// Only OnBecameInvisible is sent, tested against the main camera's box alone;
					// Unity also sends OnBecameVisible and counts every camera.
					if (r.seen && !seen) Send(new[] { g }, "OnBecameInvisible", null, SendMessageOptions.DontRequireReceiver);
					r.seen = seen;
				}
			}
			foreach (Object o in doomed.ToList()) {
				GameObject g = o as GameObject;
				if (g == null) {
					((Component)o).gameObject.components.Remove((Component)o);
					continue;
				}
				foreach (GameObject d in Down(g).ToList()) {
					d.destroyed = true;
					level.Remove(d);
				}
				g.transform.parent = null;
			}
			doomed.Clear();
			if (nextLevel >= 0) {
				log.Add("level " + nextLevel + " loaded");
				int n = nextLevel;
				nextLevel = -1;
				Load(n);
			}
		}

		/// <summary>Awake for the scripts of objects that are active for the first time, then Start and
		/// Main (old Unity calls a script's Main like Start); at a level load and before each frame.</summary>
		static void Begin() {
			foreach (MonoBehaviour b in Behaviours())
				if (!b.awoken && Alive(b)) {
					b.awoken = true;
					Call(b, "Awake");
				}
			foreach (MonoBehaviour b in Behaviours())
				if (!b.started && b.enabled && Alive(b)) {
					b.started = true;
					Call(b, "Start");
					Call(b, "Main");
				}
		}

		static List<MonoBehaviour> Behaviours() {
			return Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		}

		static bool Alive(MonoBehaviour b) {
			return b.gameObject.active && !b.gameObject.destroyed && !b.destroyed;
		}

		static void Each(string method) {
			foreach (MonoBehaviour b in Behaviours())
				if (b.started && b.enabled && Alive(b)) Call(b, method);
		}

		internal static void Resume(Routine r) {
			if (!r.steps.MoveNext()) return;
			WaitForSeconds wait = r.steps.Current as WaitForSeconds;
			r.at = wait == null ? -1 : Time.time + wait.seconds;
			r.frame = frame;
			routines.Add(r);
		}

		/// <summary>Calls the named method whatever its visibility, with arg when it takes one, and
		/// starts it as a coroutine when it returns IEnumerator.</summary>
		internal static bool Call(MonoBehaviour b, string name, object arg = null) {
			MethodInfo m;
			if (!methods.TryGetValue((b.GetType(), name), out m))
				methods[(b.GetType(), name)] = m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return false;
			// An exception from a script escapes and stops the whole frame, whereas Unity logs it
			// and goes on with the other scripts.
			object result = m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null);
			if (result is IEnumerator routine) b.StartCoroutine(routine);
			return true;
		}

		internal static void Send(IEnumerable<GameObject> targets, string name, object arg, SendMessageOptions options) {
			bool heard = false;
			foreach (GameObject g in targets.ToList())
				if (g.active && !g.destroyed)
					foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) heard |= Call(b, name, arg);
			if (!heard && options == SendMessageOptions.RequireReceiver) log.Add("SendMessage " + name + " has no receiver!");
		}

		static bool Overlap(Vector3 a, Vector3 sizeA, Vector3 b, Vector3 sizeB, float slack) {
			for (int i = 0; i < 3; i++)
				if (Math.Abs(a[i] - b[i]) >= (sizeA[i] + sizeB[i]) / 2 + slack) return false;
			return true;
		}

		/// <summary>One physics step: forces and drag move the bodies, colliders without a body push
		/// them out, touching pairs get collision messages and emitting particles hit bodies.</summary>
		static void Step(float dt) {
			List<GameObject> all = Live();
			foreach (GameObject g in all) {
				Rigidbody r = g.rigidbody;
				if (r == null) continue;
				r.velocity = (r.velocity + r.force / r.mass * dt) * Math.Max(0, 1 - r.drag * dt);
				r.force = Vector3.zero;
				g.transform.position += r.velocity * dt;
			}
			List<GameObject> solid = all.Where(g => g.collider != null).ToList();
			HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)>();
			foreach (GameObject a in solid)
				foreach (GameObject b in solid) {
					if (a == b || a.destroyed || b.destroyed || a.rigidbody == null || a.collider == null || b.collider == null) continue;
					Vector3 d = b.transform.position - a.transform.position, room = (a.collider.size + b.collider.size) / 2;
					if (b.rigidbody == null) {
						int axis = 0;
						for (int i = 1; i < 3; i++)
							if (room[i] - Math.Abs(d[i]) < room[axis] - Math.Abs(d[axis])) axis = i;
						if (Overlap(a.transform.position, a.collider.size, b.transform.position, b.collider.size, 0)) {
							Vector3 p = a.transform.position, v = a.rigidbody.velocity;
							p[axis] -= Math.Sign(d[axis]) * (room[axis] - Math.Abs(d[axis]));
							v[axis] = 0;
							a.transform.position = p;
							a.rigidbody.velocity = v;
						}
					}
					if (touching.Contains((b, a)) || !Overlap(a.transform.position, a.collider.size, b.transform.position, b.collider.size, 0.01f)) continue;
					touching.Add((a, b));
					bool enter = !contacts.Contains((a, b)) && !contacts.Contains((b, a));
					foreach ((GameObject self, GameObject other) in new[] { (a, b), (b, a) }) {
						if (enter) Send(new[] { self }, "OnCollisionEnter", new Collision { gameObject = other }, SendMessageOptions.DontRequireReceiver);
						Send(new[] { self }, "OnCollisionStay", new Collision { gameObject = other }, SendMessageOptions.DontRequireReceiver);
					}
				}
			contacts = touching;
			foreach (GameObject e in all) {
				ParticleEmitter p = e.particleEmitter;
				if (p == null || !p.emit) continue;
				foreach (GameObject b in solid)
					if (!b.destroyed && b.rigidbody != null && b.collider != null && Overlap(e.transform.position, p.size, b.transform.position, b.collider.size, 0))
						Send(new[] { b }, "OnParticleCollision", e, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
