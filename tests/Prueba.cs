using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The engine stand-in's state is shared: each test starts it clean, with a persistent data folder
/// of its own, a portrait phone screen, English, and the printed lines captured.
/// </summary>
public abstract class Prueba {
	protected const string GALERIA = "Canvas/pantalla_galeria/galeria/ScrollView/Content/dibujo(Clone)";
	protected const string DETALLE = "Canvas/pantalla_detalle";
	protected const string PALETA = DETALLE + "/detalle/paleta/pnl/ScrollView/Content/";
	protected const string PINCELES = DETALLE + "/toolbar/pnl_botones/btn_slide/pnl_mask/pnl_content/";
	protected readonly StringWriter salida = new StringWriter();
	protected Anfitrion host;

	protected Prueba() {
		Engine.Reset();
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		Application.systemLanguage = SystemLanguage.English;
		Screen.width = 1080;
		Screen.height = 1920;
		Console.SetOut(salida);
	}

	protected T En<T>(string ruta) {
		return host.Buscar(ruta).GetComponent<T>();
	}

	protected void Hacer(params string[] acciones) {
		foreach (string accion in acciones) host.Ejecutar(accion);
	}

	// The canvas's texture pixel that a screen point of the portrait detail falls on is
	// ((x - 10) * 300 / 1060, (y - 580) * 300 / 1060)
	protected static string Toque(string accion, int px, int py) {
		return accion + " " + (10 + px * 1060 / 300f) + " " + (580 + py * 1060 / 300f);
	}

	protected Color32 PixelGuardado(string dibujo, int x, int y) {
		Texture2D t = new Texture2D(1, 1, TextureFormat.RGB24, false);
		t.LoadImage(File.ReadAllBytes(Path.Combine(Application.persistentDataPath, dibujo + ".png")));
		return t.GetPixel(x, y);
	}

	protected static void Blanco(Color32 c) {
		Assert.Equal(new Color32(255, 255, 255, 255), c);
	}
}
