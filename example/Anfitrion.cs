/*
 * Drives the built scene from typed commands: Ejecutar splits a line into an action and its
 * arguments, acts on the UI's components or on the Input and Screen statics, then steps the engine
 * one frame and reports what changed in the persistent data folder. Buscar resolves slash paths
 * from the roots given at construction. The tocado field carries the drawing grabbed by "down"
 * through the later "drag" and "up". The constructor takes a folder snapshot before its first
 * frame, so files written while the scene starts up are reported too.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Turns typed user actions into the engine's input, runs the frames and prints what comes of them.
/// A path starts at a scene root; "name#N" is the N-th (from 1) of the children of that name.
/// </summary>
public class Anfitrion {
	/// <summary>
	/// Seconds per engine step, used both by "wait" and by the single step after each action.
	/// </summary>
	public const float FRAME = 0.05f;
	private readonly List<GameObject> raices;
	/// <summary>
	/// The drawing grabbed by the last "down", or null when the point missed every drawing; in that
	/// case drag and up do nothing.
	/// </summary>
	private DibujoScript tocado;
	/// <summary>
	/// File name to last write time (UTC), as of the previous snapshot.
	/// </summary>
	private Dictionary<string, DateTime> ficheros;

	public Anfitrion(List<GameObject> raices) {
		this.raices = raices;
		ficheros = Ficheros();
		Engine.Step(FRAME);
		ContarFicheros();
	}

	public void Ejecutar(string linea) {
		// A blank line gives no parts and returns before any frame runs.
		string[] p = linea.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (p.Length == 0) return;
		switch (p[0]) {
			case "tap":
				// A "tap" with no path throws IndexOutOfRangeException, so that line runs no
				// frame.
				GameObject go = Buscar(p[1]);
				// A hidden object is still clicked; the note only reports that it is hidden.
				if (!go.activeInHierarchy) Console.WriteLine("(" + go.name + " is hidden)");
				// Lets scripts that poll GetMouseButtonUp(0) during the following step see a
				// release.
				Input.mouseButtonUp = true;
				go.GetComponent<Button>()?.onClick.Invoke();
				go.GetComponent<Toggle>()?.OnPointerClick(new PointerEventData());
				break;
			case "down":
				// To the drawing under the finger; its drag and up follow it
				tocado = GameObject.FindObjectsOfType<DibujoScript>().FirstOrDefault(d => Dentro(d, Punto(p)));
				// The pointer position is in the same screen coordinates that Dentro tested.
				tocado?.OnPointerDown(new PointerEventData { position = Punto(p) });
				break;
			case "drag":
				tocado?.OnDrag(new PointerEventData { position = Punto(p) });
				break;
			case "up":
				Input.mouseButtonUp = true;
				tocado?.OnPointerUp(new PointerEventData { position = Punto(p) });
				tocado = null;
				break;
			case "back":
				Input.keysDown.Add(KeyCode.Escape);
				break;
			case "screen":
				Screen.width = int.Parse(p[1]);
				Screen.height = int.Parse(p[2]);
				// raices[0] is the canvas, because both scene builders return it first.
				Escenas.AjustarCanvas(raices[0]);
				break;
			case "wait":
				// "wait 0.1" runs one step here (t = 0.05), then stops at t = 0.1; the closing
				// step brings the total to 0.1 s.
				for (float t = FRAME; t < float.Parse(p[1]); t += FRAME) Engine.Step(FRAME);
				break;
			case "show":
				Console.WriteLine(Describir(Buscar(p[1])));
				break;
			default:
				// Thrown before the closing step, so an unknown action advances no time.
				throw new ArgumentException("unknown action: " + p[0]);
		}
		// Effects that scripts apply in Update become visible only after this step.
		Engine.Step(FRAME);
		ContarFicheros();
	}

	public GameObject Buscar(string ruta) {
		string[] partes = ruta.Split('/');
		// First throws when no root has that name.
		Transform t = raices.First(r => r.name == partes[0]).transform;
		foreach (string parte in partes.Skip(1)) {
			string[] n = parte.Split('#');
			// "Canvas/a/b#2" picks the second child of a named b. "#1" is the same as no suffix,
			// and "#0" gives index -1, so ElementAtOrDefault returns null and the lookup throws.
			t = Enumerable.Range(0, t.childCount).Select(t.GetChild).Where(h => h.name == n[0])
				.ElementAtOrDefault(n.Length > 1 ? int.Parse(n[1]) - 1 : 0) ?? throw new ArgumentException("no object at " + ruta);
		}
		return t.gameObject;
	}

	private static Vector2 Punto(string[] p) {
		return new Vector2(float.Parse(p[1]), float.Parse(p[2]));
	}

	private static bool Dentro(DibujoScript dibujo, Vector2 punto) {
		RectTransform rt = (RectTransform)dibujo.transform;
		// A point is inside when it lies within half the width and half the height of the world
		// position, edges included. For example, a rect 1060 wide centred at x = 540 accepts x
		// from 10 to 1070.
		return Math.Abs(punto.x - rt.position.x) <= rt.sizeDelta.x / 2 && Math.Abs(punto.y - rt.position.y) <= rt.sizeDelta.y / 2;
	}

	private static string Describir(GameObject go) {
		RectTransform rt = (RectTransform)go.transform;
		// One entry per component found; the entries are joined with a newline and two spaces, so
		// the details print indented under the name.
		var s = new List<string> { go.name + ": " + (go.activeInHierarchy ? "active" : "inactive") + ", position " + rt.position
			+ ", size " + rt.sizeDelta + ", anchored " + rt.anchoredPosition + ", offsets " + rt.offsetMin + " " + rt.offsetMax };
		Text texto = go.GetComponent<Text>();
		Image imagen = go.GetComponent<Image>();
		Toggle toggle = go.GetComponent<Toggle>();
		GridLayoutGroup grid = go.GetComponent<GridLayoutGroup>();
		Animator animator = go.GetComponent<Animator>();
		if (texto != null) s.Add("text \"" + texto.text + "\"");
		if (imagen != null) s.Add("image " + (imagen.enabled ? "shown" : "hidden") + ", sprite " + imagen.sprite?.name + ", colour " + imagen.color);
		if (toggle != null) s.Add("toggle " + (toggle.isOn ? "on" : "off"));
		if (grid != null) s.Add("grid cell " + grid.cellSize + ", spacing " + grid.spacing);
		// Also shows whether the nearest parent raycaster is enabled; this prints empty when there
		// is none.
		if (animator != null) s.Add("animator isHidden " + animator.GetBool("isHidden") + ", raycaster " + go.GetComponentInParent<GraphicRaycaster>()?.enabled);
		if (go.GetComponent<AudioSource>() != null) s.Add("audio " + (go.GetComponent<AudioSource>().isPlaying ? "playing" : "stopped"));
		s.Add("children: " + string.Join(", ", Enumerable.Range(0, rt.childCount).Select(i => rt.GetChild(i).name)));
		return string.Join("\n  ", s);
	}

	// What the scripts wrote to or removed from the persistent data folder
	private Dictionary<string, DateTime> Ficheros() {
		// Only files directly in the folder, keyed by name; reading persistentDataPath also
		// creates the folder.
		return Directory.GetFiles(Application.persistentDataPath).ToDictionary(f => Path.GetFileName(f), File.GetLastWriteTimeUtc);
	}

	private void ContarFicheros() {
		Dictionary<string, DateTime> ahora = Ficheros();
		// A file counts as saved when it is new or its write time differs. Saves print the full
		// path, while deletions print only the name.
		foreach (var f in ahora.Where(f => !ficheros.TryGetValue(f.Key, out DateTime antes) || antes != f.Value)) {
			Console.WriteLine("[file] saved " + Path.Combine(Application.persistentDataPath, f.Key));
		}
		foreach (string f in ficheros.Keys.Except(ahora.Keys)) {
			Console.WriteLine("[file] deleted " + f);
		}
		// Replacing the snapshot makes each change print once.
		ficheros = ahora;
	}
}
