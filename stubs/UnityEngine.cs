// Stand-in for the Unity engine (UnityEngine): objects in a tree, their components and the life
// cycle that the game's scripts rely on (Awake, Start, Update, coroutines, Destroy, Instantiate).
// Only the members that the scripts and the host call. Nothing is drawn, laid out or animated.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.Events;

namespace UnityEngine {
	public class Object {
		internal bool destruido;
		public virtual string name { get; set; }

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) {
			bool aNulo = a is null || a.destruido, bNulo = b is null || b.destruido;
			return aNulo || bNulo ? aNulo && bNulo : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static T FindObjectOfType<T>() where T : Object {
			return FindObjectsOfType<T>().FirstOrDefault();
		}

		public static T[] FindObjectsOfType<T>() where T : Object {
			return Engine.componentes.Where(c => c.gameObject.activeInHierarchy).OfType<T>().ToArray();
		}

		public static void DontDestroyOnLoad(Object o) {
			// Levels are not loaded here: what this keeps alive is never unloaded.
		}

		public static void Destroy(Object o) {
			if (o is GameObject go) {
				go.transform.parent?.hijos.Remove(go.transform);
				foreach (Component c in go.GetComponentsInChildren<Component>(true)) {
					c.gameObject.destruido = c.destruido = true;
					Engine.componentes.Remove(c);
				}
			} else if (o is Component c) {
				c.destruido = true;
				c.gameObject.componentes.Remove(c);
				Engine.componentes.Remove(c);
			} else {
				o.destruido = true;
			}
		}

		/// <summary>
		/// Copies the whole tree: components and their fields, with references inside the tree and
		/// the scene-wired listeners pointed at the copy.
		/// </summary>
		public static Object Instantiate(Object original) {
			var mapa = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copia = CopiarArbol((GameObject)original, mapa);
			foreach (Component c in mapa.Values.OfType<Component>()) {
				for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						object v = f.GetValue(c);
						if (v == null) continue;
						if (mapa.TryGetValue(v, out object nuevo)) {
							f.SetValue(c, nuevo);
						} else if (v is UnityEventBase evento) {
							f.SetValue(c, evento.Copiar(mapa));
						} else if (v is List<Transform> lista) {
							f.SetValue(c, lista.Select(h => (Transform)mapa[h]).ToList());
						}
					}
				}
			}
			copia.name = original.name + "(Clone)";
			copia.transform.padre = null;
			copia.transform.localPosition = ((GameObject)original).transform.position;
			copia.Despertar();
			return copia;
		}

		private static GameObject CopiarArbol(GameObject o, Dictionary<object, object> mapa) {
			GameObject g = new GameObject(o.name, o.activeSelf);
			g.tag = o.tag;
			mapa[o] = g;
			foreach (Component c in o.componentes) {
				Component k = (Component)c.MemberwiseClone();
				k.despierto = k.iniciado = false;
				k.gameObject = g;
				g.Agregar(k);
				mapa[c] = k;
			}
			foreach (Transform hijo in o.transform.hijos) {
				CopiarArbol(hijo.gameObject, mapa);
			}
			return g;
		}
	}

	public class GameObject : Object {
		internal List<Component> componentes = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf { get; private set; }
		public Transform transform { get; private set; }

		public GameObject(string name, params Type[] components) : this(name, true) {
			Agregar(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
			foreach (Type t in components.Where(t => t != typeof(RectTransform))) {
				AddComponent(t);
			}
		}

		internal GameObject(string name, bool activo) {
			this.name = name;
			activeSelf = activo;
		}

		internal void Agregar(Component c) {
			c.gameObject = this;
			componentes.Add(c);
			Engine.componentes.Add(c);
			if (c is Transform t) {
				transform = t;
			}
		}

		public bool activeInHierarchy {
			get { return !destruido && activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			activeSelf = value;
			Despertar();
		}

		// Awake, once, for every component that has become active
		internal void Despertar() {
			if (!activeInHierarchy) return;
			foreach (MonoBehaviour m in GetComponentsInChildren<MonoBehaviour>().Where(m => !m.despierto).ToArray()) {
				if (!m.despierto && m.gameObject.activeInHierarchy && !m.destruido) {
					m.despierto = true;
					m.Llamar("Awake");
				}
			}
		}

		public Component AddComponent(Type t) {
			Component c = (Component)Activator.CreateInstance(t);
			Agregar(c);
			Despertar();
			return c;
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public T GetComponent<T>() {
			return componentes.OfType<T>().FirstOrDefault();
		}

		public T GetComponentInChildren<T>() {
			return GetComponentsInChildren<T>().FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
			var lista = new List<T>();
			Recorrer(this, includeInactive, lista);
			return lista.ToArray();
		}

		private static void Recorrer<T>(GameObject go, bool inactivos, List<T> lista) {
			if (!inactivos && !go.activeInHierarchy) return;
			lista.AddRange(go.componentes.OfType<T>());
			foreach (Transform hijo in go.transform.hijos.ToArray()) {
				Recorrer(hijo.gameObject, inactivos, lista);
			}
		}

		public T GetComponentInParent<T>() {
			for (Transform t = transform; t != null; t = t.parent) {
				T c = t.gameObject.GetComponent<T>();
				if (c != null && t.gameObject.activeInHierarchy) return c;
			}
			return default(T);
		}

		public void SendMessage(string methodName) {
			foreach (MonoBehaviour m in componentes.OfType<MonoBehaviour>().ToArray()) {
				m.Llamar(methodName);
			}
		}

		public static GameObject Find(string name) {
			return Engine.componentes.OfType<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Engine.componentes.OfType<Transform>().Select(t => t.gameObject).Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object {
		internal bool despierto, iniciado;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
		public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		// Calls the script's own method of that name, if it has one (Awake, Start, Update, SendMessage)
		internal void Llamar(string metodo) {
			MethodInfo m = GetType().GetMethod(metodo, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			try {
				m?.Invoke(this, null);
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		/// <summary>
		/// Runs up to the first yield now, then one step a frame; `yield return null` waits a frame.
		/// </summary>
		public void StartCoroutine(IEnumerator rutina) {
			if (rutina.MoveNext()) {
				Engine.corrutinas.Add((this, rutina));
			}
		}
	}

	public class Transform : Component {
		internal Transform padre;
		internal List<Transform> hijos = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent { get { return padre; } }
		public int childCount { get { return hijos.Count; } }
		public Transform GetChild(int index) { return hijos[index]; }

		// World position: the parents' positions added up (no rotation or scale)
		public Vector3 position {
			get { return padre is null ? localPosition : padre.position + localPosition; }
			set { localPosition = padre is null ? value : value - padre.position; }
		}

		// Keeps the world position, as Unity does
		public void SetParent(Transform p) {
			Vector3 mundo = position;
			padre?.hijos.Remove(this);
			padre = p;
			p?.hijos.Add(this);
			position = mundo;
			gameObject.Despertar();
		}

		// Path "a/b/c" below this one; inactive children are found too
		public Transform Find(string ruta) {
			Transform t = this;
			foreach (string parte in ruta.Split('/')) {
				t = t.hijos.FirstOrDefault(h => h.name == parte);
				if (t is null) return null;
			}
			return t;
		}

		public Transform FindChild(string ruta) { return Find(ruta); }
	}

	public class RectTransform : Transform {
		// Kept as set: anchors are not laid out. The rect is sizeDelta around the pivot at its centre.
		public Vector2 offsetMin, offsetMax, anchoredPosition, sizeDelta;
		public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }
	}

	/// <summary>
	/// The host's side of the engine: one frame at a time, and a clean start.
	/// </summary>
	public static class Engine {
		internal static List<Component> componentes = new List<Component>();
		internal static List<(MonoBehaviour, IEnumerator)> corrutinas = new List<(MonoBehaviour, IEnumerator)>();

		// Pending Starts, then Update of every active script, then the coroutines; one-frame input ends.
		public static void Step(float deltaTime) {
			Time.deltaTime = deltaTime;
			MonoBehaviour[] pendientes;
			while ((pendientes = Activos().Where(m => !m.iniciado).ToArray()).Length > 0) {
				foreach (MonoBehaviour m in pendientes) {
					m.iniciado = true;
					m.Llamar("Start");
				}
			}
			foreach (MonoBehaviour m in Activos().ToArray()) {
				if (!m.destruido) m.Llamar("Update");
			}
			foreach (var (m, rutina) in corrutinas.ToArray()) {
				if (m.destruido || !m.gameObject.activeInHierarchy || !rutina.MoveNext()) {
					corrutinas.Remove((m, rutina));
				}
			}
			Input.keysDown.Clear();
			Input.mouseButtonUp = false;
		}

		private static IEnumerable<MonoBehaviour> Activos() {
			return componentes.OfType<MonoBehaviour>().Where(m => m.despierto && m.enabled && m.gameObject.activeInHierarchy);
		}

		// Destroys every object and forgets the engine's state, as a new run of the program
		public static void Reset() {
			foreach (Component c in componentes.ToArray()) {
				c.gameObject.destruido = c.destruido = true;
			}
			componentes.Clear();
			corrutinas.Clear();
			Input.keysDown.Clear();
			Input.mouseButtonUp = false;
			PlayerPrefs.valores = null;
			Application.lastLoadedLevel = Application.lastOpenedURL = null;
		}
	}
}
