// Stand-in for the LeanTween library: moveX and moveLocal move an object from where it is to the
// target, frame by frame over the given seconds, then run the completion. As in the library, a
// hidden object of its own runs the moves in its Update.
using System;
using System.Collections.Generic;
using UnityEngine;

public class LTDescr {
	internal float duracion, transcurrido;
	internal Action<float> mover;
	internal Action alTerminar;

	public LTDescr setOnComplete(Action onComplete) {
		alTerminar = onComplete;
		return this;
	}
}

public class LeanTween : MonoBehaviour {
	private static LeanTween motor;
	private readonly List<LTDescr> movimientos = new List<LTDescr>();

	public static LTDescr moveX(GameObject gameObject, float to, float time) {
		Vector3 desde = gameObject.transform.position;
		return Agregar(time, f => {
			Vector3 p = gameObject.transform.position;
			gameObject.transform.position = new Vector3(desde.x + (to - desde.x) * f, p.y, p.z);
		});
	}

	public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time) {
		Vector3 desde = gameObject.transform.localPosition;
		return Agregar(time, f => gameObject.transform.localPosition = desde + (to - desde) * f);
	}

	private static LTDescr Agregar(float duracion, Action<float> mover) {
		if (motor == null) {
			motor = new GameObject("~LeanTween").AddComponent<LeanTween>();
		}
		LTDescr descr = new LTDescr { duracion = duracion, mover = mover };
		motor.movimientos.Add(descr);
		return descr;
	}

	void Update() {
		foreach (LTDescr m in movimientos.ToArray()) {
			m.transcurrido += Time.deltaTime;
			float f = m.duracion > 0 ? Math.Min(1, m.transcurrido / m.duracion) : 1;
			m.mover(f);
			if (f >= 1) {
				movimientos.Remove(m);
				m.alTerminar?.Invoke();
			}
		}
	}
}
