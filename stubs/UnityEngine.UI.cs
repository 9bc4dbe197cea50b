// Stand-in for the Unity engine (UnityEngine, UnityEngine.Events, UnityEngine.UI,
// UnityEngine.EventSystems): the UI components with the state that the scripts read and set, their
// events, and touch data. Nothing is drawn and no layout, sound or animation clip is played.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine.Events {
	public delegate void UnityAction();

	public abstract class UnityEventBase {
		private List<UnityAction> persistentes = new List<UnityAction>();
		protected List<UnityAction> llamadas = new List<UnityAction>();

		// What a scene file wires: kept by Instantiate, aimed at the copy's own scripts
		public void AddPersistentListener(UnityAction call) { persistentes.Add(call); }

		// Listeners added at run time; the scene-wired ones stay
		public void RemoveAllListeners() { llamadas.Clear(); }

		protected void Invocar() {
			foreach (UnityAction llamada in persistentes.Concat(llamadas).ToArray()) llamada();
		}

		internal UnityEventBase Copiar(Dictionary<object, object> mapa) {
			UnityEventBase e = (UnityEventBase)MemberwiseClone();
			e.llamadas = new List<UnityAction>();
			e.persistentes = persistentes.Select(p => p.Target != null && mapa.TryGetValue(p.Target, out object t)
				? (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), t, p.Method) : p).ToList();
			return e;
		}
	}

	public class UnityEvent : UnityEventBase {
		public void AddListener(UnityAction call) { llamadas.Add(call); }
		public void Invoke() { Invocar(); }
	}

	// The scene-wired listeners take no argument
	public class UnityEvent<T0> : UnityEventBase {
		public void Invoke(T0 arg0) { Invocar(); }
	}
}

namespace UnityEngine.EventSystems {
	public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IDragHandler { void OnDrag(PointerEventData eventData); }
	public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }

	public class PointerEventData {
		public int pointerId;
		public Vector2 position;
		public Camera pressEventCamera;
	}
}

namespace UnityEngine {
	public class Camera : Behaviour { }

	public class CanvasGroup : Behaviour {
		public float alpha = 1;
	}

	public class Animator : Behaviour {
		private readonly Dictionary<string, bool> valores = new Dictionary<string, bool>();
		public bool GetBool(string name) { return valores.TryGetValue(name, out bool v) && v; }
		public void SetBool(string name, bool value) { valores[name] = value; }
	}

	public class AudioSource : Behaviour {
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; Console.WriteLine("[audio] play " + name); }
		public void Stop() { isPlaying = false; Console.WriteLine("[audio] stop " + name); }
	}

	public static class RectTransformUtility {
		// The screen point less the rect's world position (pivot at its centre)
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint) {
			localPoint = new Vector2(screenPoint.x - rect.position.x, screenPoint.y - rect.position.y);
			return true;
		}
	}
}

namespace UnityEngine.UI {
	using UnityEngine.Events;

	public class Graphic : Behaviour {
		public Color color = Color.white;
	}

	public class Image : Graphic {
		public Sprite sprite;
		public bool preserveAspect;
	}

	public class Text : Graphic {
		public string text = "";
	}

	public class Button : Behaviour {
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		public class ButtonClickedEvent : UnityEvent { }
	}

	public class Toggle : Behaviour {
		public ToggleEvent onValueChanged = new ToggleEvent();
		public ToggleGroup group;
		private bool encendido;

		// A change fires the event; turning on one of a group turns the others off first
		public bool isOn {
			get { return encendido; }
			set {
				if (value == encendido) return;
				encendido = value;
				if (value && group != null) {
					foreach (Toggle otro in Engine.componentes.OfType<Toggle>().Where(t => t != this && t.group == group && t.isOn).ToArray()) {
						otro.isOn = false;
					}
				}
				onValueChanged.Invoke(value);
			}
		}

		// A tap; an on toggle of a group stays on
		public void OnPointerClick(PointerEventData eventData) {
			if (!isOn || group == null) isOn = !isOn;
		}

		public class ToggleEvent : UnityEvent<bool> { }
	}

	public class ToggleGroup : Behaviour { }

	public class Scrollbar : Behaviour {
		public float value;
	}

	public class GridLayoutGroup : Behaviour {
		public Vector2 cellSize, spacing;
	}

	public class AspectRatioFitter : Behaviour {
		public enum AspectMode { None, WidthControlsHeight, HeightControlsWidth }
		public AspectMode aspectMode;
	}

	public class GraphicRaycaster : Behaviour { }
}
