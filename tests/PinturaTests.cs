/*
 * Opens the paint scene for pack.granja through a fresh host and usually taps a gallery thumbnail
 * to enter a drawing. It then drives colours, brushes, strokes, fill, undo, erase, navigation, the
 * brush menu and screen rotation with tap, touch, wait, back and screen commands. Results are
 * checked mostly on the pixels of the PNG saved for each drawing, using the same coordinates the
 * touches used. Other checks use the sprites shown, the x positions of the two screens, and the
 * text gathered in salida.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Jobs 1 to 11, on the paint scene that the start builds, driven by the start's own actions.
/// </summary>
public class PinturaTests : Prueba {
	/// <summary>
	/// NEGRO is what a stroke leaves when no colour has been chosen, since the second top toggle
	/// starts selected. AZUL is fourth in the bottom panel and ROJO sixth in the top one.
	/// </summary>
	private static readonly Color32 NEGRO = new Color32(15, 15, 15, 255), AZUL = new Color32(0, 162, 232, 255), ROJO = new Color32(237, 28, 36, 255);

	/// <summary>
	/// Thumbnails count from 1 (#1 is vaca). The 0.6 s wait lets the slide to the detail screen
	/// finish; at 0.2 s it is still under way.
	/// </summary>
	private void Abrir(int dibujo = 1) {
		host = new Anfitrion(Escenas.Pintura("pack.granja"));
		Hacer("tap " + GALERIA + "#" + dibujo, "wait 0.6");
	}

	/// <summary>
	/// A one-point call (same start and end) leaves a single dot of the brush's radius.
	/// </summary>
	private void Trazo(int x0, int y0, int x1, int y1) {
		Hacer(Toque("down", x0, y0), Toque("drag", x1, y1), Toque("up", x1, y1));
	}

	[Fact]
	public void AbreLaGaleriaDelPack() {
		Application.systemLanguage = SystemLanguage.Spanish;
		// A red cerdo.png saved beforehand must show in thumbnail #2, while #1, which has no file,
		// stays white.
		Texture2D guardado = new Texture2D(300, 300, TextureFormat.RGB24, false);
		guardado.SetPixels(Enumerable.Repeat((Color)ROJO, 300 * 300).ToArray());
		File.WriteAllBytes(Path.Combine(Application.persistentDataPath, "cerdo.png"), guardado.EncodeToPNG());
		host = new Anfitrion(Escenas.Pintura("pack.granja"));

		Assert.Equal("Granja", En<Text>("Canvas/pantalla_galeria/toolbar/txt_titulo").text);
		Assert.Equal(3, host.Buscar(GALERIA).transform.parent.childCount);
		Assert.Equal(new[] { "vaca", "cerdo", "gallina" }, Enumerable.Range(1, 3).Select(i => En<Image>(GALERIA + "#" + i).sprite.name));
		Blanco(En<Image>(GALERIA + "#1").sprite.texture.GetPixel(10, 10));
		Assert.Equal(ROJO, (Color32)En<Image>(GALERIA + "#2").sprite.texture.GetPixel(10, 10));
		ToggleColorScript[] sup = host.Buscar(PALETA + "pnl_sup").GetComponentsInChildren<ToggleColorScript>();
		Assert.Equal(13, sup.Length);
		Assert.Equal(13, host.Buscar(PALETA + "pnl_inf").GetComponentsInChildren<ToggleColorScript>().Length);
		// Only the second top colour starts on, and it is the paint manager's selection.
		Assert.Equal(new[] { false, true }, sup.Take(2).Select(t => t.isOn()));
		Assert.Single(sup, t => t.isOn());
		Assert.Same(sup[1], Object.FindObjectOfType<PaintManagerScript>().toggleSeleccionado);
	}

	[Fact]
	public void AbrirUnDibujoLoMuestraYDeslizaLasPantallas() {
		host = new Anfitrion(Escenas.Pintura("pack.granja"));
		Hacer("tap " + GALERIA + "#2", "wait 0.2");
		// Mid-slide the detail screen lies strictly between its two end positions, 540 and 1620.
		Assert.InRange(host.Buscar(DETALLE).transform.position.x, 541, 1619);
		Hacer("wait 0.4");

		Assert.Contains("[ads] banner hidden", salida.ToString());
		Assert.Same(En<Image>(GALERIA + "#2").sprite, En<Image>(DETALLE + "/detalle/lienzo").sprite);
		Assert.Equal(-540, host.Buscar("Canvas/pantalla_galeria").transform.position.x);
		Assert.Equal(540, host.Buscar(DETALLE).transform.position.x);
		// Opening a drawing already writes its PNG.
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "cerdo.png")));
	}

	[Fact]
	public void ElLapizPintaUnaLineaRedondaDelColorYLaGuarda() {
		Abrir();
		Hacer("tap " + PALETA + "pnl_inf/toggle_color(Clone)#4", "tap " + PINCELES + "btn_lapiz_fino");
		Trazo(30, 60, 120, 60);
		Hacer("tap " + PINCELES + "btn_lapiz_grueso");
		Trazo(150, 150, 150, 150);

		// Thin: radius 2 along the whole line; thick: radius 7
		foreach (int x in new[] { 30, 75, 120 }) Assert.Equal(AZUL, PixelGuardado("vaca", x, 62));
		// The thin line runs along y = 60, so y = 62 is its edge and 63 is outside. The thick dot
		// at 150 reaches 157 but not 158.
		Blanco(PixelGuardado("vaca", 75, 63));
		Assert.Equal(AZUL, PixelGuardado("vaca", 157, 150));
		Blanco(PixelGuardado("vaca", 158, 150));
		Blanco(PixelGuardado("vaca", 200, 200));
		// The gallery thumbnail shows the new stroke too.
		Assert.Equal(AZUL, (Color32)En<Image>(GALERIA + "#1").sprite.texture.GetPixel(75, 60));
	}

	[Fact]
	public void ElCuboRellenaElAreaYNoGuardaSiYaTieneElColor() {
		Abrir();
		Hacer("tap " + PINCELES + "btn_cubo", "tap " + PALETA + "pnl_sup/toggle_color(Clone)#6");
		Hacer(Toque("down", 150, 150), Toque("up", 150, 150));
		// On a blank drawing, a fill from the centre reaches the corner (0, 299).
		Assert.Equal(ROJO, PixelGuardado("vaca", 0, 299));

		File.Delete(Path.Combine(Application.persistentDataPath, "vaca.png"));
		// Filling again with the colour the area already has must write no file.
		Hacer(Toque("down", 60, 60), Toque("up", 60, 60));
		Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "vaca.png")));
	}

	[Fact]
	public void ElegirColorYPincel() {
		Abrir();
		Hacer("tap " + PALETA + "pnl_inf/toggle_color(Clone)#4", "tap " + PINCELES + "btn_cubo");
		PaintManagerScript paint = Object.FindObjectOfType<PaintManagerScript>();

		Assert.Equal(AZUL, (Color32)paint.GetColorSeccionado());
		Assert.Equal(BotonPincelScript.TipoPincel.Relleno, paint.GetPincelSeccionado());
		// Choosing the bucket sets the checkmark icon of every colour toggle and the slide
		// button's selected image.
		Assert.All(Object.FindObjectsOfType<ToggleColorScript>(), t => Assert.Equal("icono_cubo", t.transform.Find("Background/Checkmark").GetComponent<Image>().sprite.name));
		Assert.Equal("icono_cubo", En<Image>(DETALLE + "/toolbar/pnl_botones/btn_slide/img_selected").sprite.name);
	}

	[Fact]
	public void DeshacerVuelveUnPasoYSinPasosNoHaceNada() {
		Abrir();
		Trazo(30, 30, 60, 30);
		Trazo(30, 90, 60, 90);
		Hacer("tap " + DETALLE + "/toolbar/btn_deshacer");
		// One undo removes only the second stroke; a second undo removes the first.
		Assert.Equal(NEGRO, PixelGuardado("vaca", 30, 30));
		Blanco(PixelGuardado("vaca", 30, 90));
		Hacer("tap " + DETALLE + "/toolbar/btn_deshacer");
		Blanco(PixelGuardado("vaca", 30, 30));

		File.Delete(Path.Combine(Application.persistentDataPath, "vaca.png"));
		// With no steps left, undo writes no file.
		Hacer("tap " + DETALLE + "/toolbar/btn_deshacer");
		Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "vaca.png")));
	}

	// The undo snapshots the drawing keeps, oldest first
	private static Texture2D[] Instantaneas() {
		const BindingFlags PRIVADO = BindingFlags.Instance | BindingFlags.NonPublic;
		object pila = typeof(DibujoScript).GetField("texturasDeshacer", PRIVADO).GetValue(Object.FindObjectOfType<DibujoScript>());
		return ((LinkedList<Texture2D>)pila.GetType().GetField("elementos", PRIVADO).GetValue(pila)).ToArray();
	}

	[Fact]
	public void DeshacerLlegaComoMucho5PasosAtras() {
		Abrir();
		// The first snapshot is the drawing as opened.
		Texture2D inicial = Instantaneas()[0];
		// Seven dots at x = 30, 60, …, 210, each one undo step.
		for (int i = 0; i < 7; i++) Trazo(30 + 30 * i, 30, 30 + 30 * i, 30);
		Texture2D[] guardadas = Instantaneas();
		for (int i = 0; i < 7; i++) Hacer("tap " + DETALLE + "/toolbar/btn_deshacer");

		// Seven undos stop after five. The dots at 30 and 60 stay and the one at 90 is gone.
		Assert.Equal(NEGRO, PixelGuardado("vaca", 60, 30));
		Blanco(PixelGuardado("vaca", 90, 30));
		// Snapshots dropped by the limit or by undo are destroyed; erasing drops the rest
		Assert.True(inicial == null);
		Assert.Equal(5, guardadas.Count(t => t == null));
		// Erasing also destroys the snapshots that undo left.
		Hacer("tap " + DETALLE + "/toolbar/btn_borrar");
		Assert.True(guardadas[0] == null);
	}

	[Fact]
	public void BorrarCargaElLienzoEnBlancoYSinDibujoNoHaceNada() {
		Abrir();
		Trazo(30, 30, 60, 30);
		// Erasing whitens the saved file and the thumbnail, and the detail keeps sharing the
		// thumbnail's sprite.
		Hacer("tap " + DETALLE + "/toolbar/btn_borrar");
		Blanco(PixelGuardado("vaca", 30, 30));
		Blanco(En<Image>(GALERIA + "#1").sprite.texture.GetPixel(30, 30));
		Assert.Same(En<Image>(GALERIA + "#1").sprite, En<Image>(DETALLE + "/detalle/lienzo").sprite);
		Trazo(30, 60, 60, 60);
		Hacer("tap " + DETALLE + "/toolbar/btn_deshacer", "tap " + DETALLE + "/toolbar/btn_deshacer");
		// Two undos after the erase and one stroke bring back nothing from before the erase at
		// that point.
		Blanco(PixelGuardado("vaca", 30, 60));

		Trazo(30, 90, 60, 90);
		// Back in the gallery no drawing is open, so erase leaves the saved stroke at y = 90.
		Hacer("back", "wait 0.6", "tap " + DETALLE + "/toolbar/btn_borrar");
		Assert.Equal(NEGRO, PixelGuardado("vaca", 30, 90));
	}

	[Fact]
	public void SiguienteYAnteriorDanLaVueltaEnLosExtremos() {
		// From the third drawing, next wraps to the first, and previous wraps back before going on
		// to the second.
		Abrir(3);
		Hacer("tap " + DETALLE + "/detalle/btn_siguiente");
		Assert.Equal("vaca", En<Image>(DETALLE + "/detalle/lienzo").sprite.name);
		Hacer("tap " + DETALLE + "/detalle/btn_anterior");
		Assert.Equal("gallina", En<Image>(DETALLE + "/detalle/lienzo").sprite.name);
		Hacer("tap " + DETALLE + "/detalle/btn_anterior");
		Assert.Equal("cerdo", En<Image>(DETALLE + "/detalle/lienzo").sprite.name);
	}

	[Fact]
	public void AtrasVuelveALaGaleriaYDesdeEllaSaleAPacks() {
		Abrir();
		Hacer("back", "wait 0.6");
		// Back slides the screens home: the gallery returns to 540 and the detail to 1620. No
		// level is loaded until a second back from the gallery.
		Assert.Equal(540, host.Buscar("Canvas/pantalla_galeria").transform.position.x);
		Assert.Equal(1620, host.Buscar(DETALLE).transform.position.x);
		Assert.Contains("[ads] banner shown", salida.ToString());
		Assert.Null(Application.lastLoadedLevel);

		Hacer("back");
		Assert.Equal("packs", Application.lastLoadedLevel);
	}

	[Fact]
	public void GirarLaPantallaRecolocaPaletasYTamaños() {
		Abrir();
		// In landscape the colours split into two side palettes of 13, the bottom palette hides,
		// and previous/next show. The canvas, grid and brush menu take their landscape sizes.
		Hacer("screen 1920 1080");
		Assert.Equal(13, host.Buscar(DETALLE + "/detalle/paleta_izq/ScrollView/Content").GetComponentsInChildren<ToggleColorScript>().Length);
		Assert.Equal(13, host.Buscar(DETALLE + "/detalle/paleta_der/ScrollView/Content").GetComponentsInChildren<ToggleColorScript>().Length);
		Assert.False(host.Buscar(DETALLE + "/detalle/paleta").activeSelf);
		Assert.True(host.Buscar(DETALLE + "/detalle/btn_anterior").activeSelf && host.Buscar(DETALLE + "/detalle/btn_siguiente").activeSelf);
		Assert.Equal(new Vector2(0, 20), ((RectTransform)host.Buscar(DETALLE + "/detalle/lienzo").transform).offsetMin);
		Assert.Equal(new Vector2(220, 220), En<GridLayoutGroup>("Canvas/pantalla_galeria/galeria/ScrollView/Content").cellSize);
		Assert.Equal(new Vector2(20, 15), En<GridLayoutGroup>("Canvas/pantalla_galeria/galeria/ScrollView/Content").spacing);
		Assert.Equal(new Vector2(110, 298), ((RectTransform)host.Buscar(PINCELES.Replace("/pnl_content/", "")).transform).sizeDelta);

		// In portrait the top and bottom panels get their 13 colours back and the sizes return.
		Hacer("screen 1080 1920");
		Assert.Equal(13, host.Buscar(PALETA + "pnl_sup").GetComponentsInChildren<ToggleColorScript>().Length);
		Assert.Equal(13, host.Buscar(PALETA + "pnl_inf").GetComponentsInChildren<ToggleColorScript>().Length);
		Assert.False(host.Buscar(DETALLE + "/detalle/btn_anterior").activeSelf);
		Assert.Equal(new Vector2(10, 310), ((RectTransform)host.Buscar(DETALLE + "/detalle/lienzo").transform).offsetMin);
		Assert.Equal(new Vector2(200, 200), En<GridLayoutGroup>("Canvas/pantalla_galeria/galeria/ScrollView/Content").cellSize);
		Assert.Equal(new Vector2(160, 420), ((RectTransform)host.Buscar(PINCELES.Replace("/pnl_content/", "")).transform).sizeDelta);
	}

	[Fact]
	public void ElMenuDePincelesSeMuestraYSeOculta() {
		Abrir();
		Animator animator = En<Animator>(PINCELES.Replace("/pnl_content/", ""));
		// Each tap flips the menu, and the toolbar's raycaster is enabled only while the menu
		// shows.
		Hacer("tap " + DETALLE + "/toolbar/pnl_botones/btn_slide");
		Assert.False(animator.GetBool("isHidden"));
		Assert.True(En<GraphicRaycaster>(DETALLE + "/toolbar/pnl_botones").enabled);
		Hacer("tap " + DETALLE + "/toolbar/pnl_botones/btn_slide");
		Assert.True(animator.GetBool("isHidden"));
		Assert.False(En<GraphicRaycaster>(DETALLE + "/toolbar/pnl_botones").enabled);
	}

	[Fact]
	public void UnToqueEnLaFranjaVaciaNoPintaYDentroCaeEnSuPixel() {
		Abrir();
		// This tap falls in the empty strip left by the kept aspect, so the top row of the drawing
		// stays white.
		Hacer("down 540 560", "up 540 560");
		Blanco(PixelGuardado("vaca", 150, 0));
		Trazo(90, 30, 90, 30);
		// The default brush has radius 7: the dot at y = 30 reaches 37 but not 38.
		Assert.Equal(NEGRO, PixelGuardado("vaca", 90, 37));
		Blanco(PixelGuardado("vaca", 90, 38));

		// Without letterboxing the whole rect holds the image: x by 1060 / 300, y by 1600 / 300
		En<Image>(DETALLE + "/detalle/lienzo").preserveAspect = false;
		// Without the kept aspect, the same x at this height lands inside the image, on pixel
		// (150, 30).
		Hacer("down 540 470", "up 540 470");
		Assert.Equal(NEGRO, PixelGuardado("vaca", 150, 30));
	}

	[Fact]
	public void ElRellenoSeParaEnOtroColor() {
		Abrir();
		Trazo(0, 150, 299, 150);
		Hacer("tap " + PINCELES + "btn_cubo", "tap " + PALETA + "pnl_sup/toggle_color(Clone)#6");
		Hacer(Toque("down", 150, 240), Toque("up", 150, 240));

		// The black row at y = 150 bounds the fill. Red fills the side with y above 150, the line
		// stays black, and the other side stays white.
		Assert.Equal(ROJO, PixelGuardado("vaca", 10, 290));
		Assert.Equal(NEGRO, PixelGuardado("vaca", 10, 150));
		Blanco(PixelGuardado("vaca", 10, 10));
	}

	[Fact]
	public void UnPngGuardadoDeOtroTamañoVuelveAlLienzoOriginal() {
		// A saved 200 × 200 PNG does not match the drawing's size, so it is not shown: the sprite
		// stays 300 wide and white.
		File.WriteAllBytes(Path.Combine(Application.persistentDataPath, "vaca.png"), new Texture2D(200, 200, TextureFormat.RGB24, false).EncodeToPNG());
		host = new Anfitrion(Escenas.Pintura("pack.granja"));

		Sprite sprite = En<Image>(GALERIA + "#1").sprite;
		Assert.Equal("vaca", sprite.name);
		Assert.Equal(300, sprite.texture.width);
		Blanco(sprite.texture.GetPixel(100, 100));
	}
}
