/*
 * Builds in code the object trees that the paint and options scripts look up, and returns their
 * roots with the canvas first. Every root comes from Raiz inactive, so all components are added
 * and their fields and button listeners are wired before anything is switched on. Nuevo reuses
 * path segments that already exist and creates the missing ones, so paths with a common prefix
 * share their parents. Boton adds a Button whose onClick calls the given scene method.
 * AjustarCanvas sizes the canvas to Screen, both at build time and when Anfitrion changes the
 * screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds the objects of the paint and options scenes as their scene and prefab
/// files hold them (only the names, tags and references that the scripts look up, and the buttons
/// wired to the methods the scene calls). Each scene is built inactive, then switched on.
/// </summary>
public static class Escenas {
	public static List<GameObject> Pintura(string pack) {
		// An unknown pack name makes First throw before any object is built.
		ConfigManager.packSeleccionado = ConfigManager.packs.First(p => p.name == pack);
		// prefabs is never switched on, so the templates under it stay inactive.
		GameObject prefabs = Raiz("prefabs"), analytics = Raiz("GAv3"), canvas = Raiz("Canvas");
		analytics.AddComponent<GoogleAnalyticsV3>();
		canvas.AddComponent<ScreenSizeCanvasHandler>();
		AjustarCanvas(canvas);

		// PantallaDetalleScript starts first: it builds the colour toggles that PaintManagerScript reads
		GameObject pantallaDetalle = Nuevo(canvas, "pantalla_detalle");
		PantallaDetalleScript detalle = pantallaDetalle.AddComponent<PantallaDetalleScript>();
		PaintManagerScript paint = Nuevo(canvas, "paint_manager").AddComponent<PaintManagerScript>();
		// The two scripts hold references to each other; both are set before the canvas is
		// activated.
		paint.pantallaDetalle = detalle.gameObject;
		detalle.paintManager = paint;

		paint.pantallaGaleria = Nuevo(canvas, "pantalla_galeria");
		Nuevo(paint.pantallaGaleria, "toolbar/txt_titulo", typeof(Text));
		paint.gridLayoutGroupGaleria = Nuevo(paint.pantallaGaleria, "galeria/ScrollView/Content", typeof(GridLayoutGroup)).GetComponent<GridLayoutGroup>();

		// The only DibujoScript in either scene, so it is the only thing Anfitrion's "down" can
		// grab.
		GameObject lienzo = Nuevo(pantallaDetalle, "detalle/lienzo", typeof(Image), typeof(DibujoScript));
		lienzo.GetComponent<Image>().preserveAspect = true;
		lienzo.transform.localPosition = new Vector3(0, 150, 0);
		detalle.lienzo = (RectTransform)lienzo.transform;
		detalle.lienzo.sizeDelta = new Vector2(1060, 1600);
		detalle.flechaAnterior = Boton(pantallaDetalle, "detalle/btn_anterior", paint.SeleccionarDibujoAnterior);
		detalle.flechaSiguiente = Boton(pantallaDetalle, "detalle/btn_siguiente", paint.SeleccionarDibujoSiguiente);
		detalle.paleta = Nuevo(pantallaDetalle, "detalle/paleta", typeof(ToggleGroup));
		Nuevo(detalle.paleta, "pnl/Scrollbar", typeof(Scrollbar));
		// Two objects share the name toggle_pincel, one under pnl_sup and one under pnl_inf.
		Nuevo(detalle.paleta, "pnl/ScrollView/Content/pnl_sup/toggle_pincel", typeof(TogglePincelScript));
		Nuevo(detalle.paleta, "pnl/ScrollView/Content/pnl_inf/toggle_pincel", typeof(TogglePincelScript));
		detalle.paletaIzq = Nuevo(pantallaDetalle, "detalle/paleta_izq");
		detalle.paletaDer = Nuevo(pantallaDetalle, "detalle/paleta_der");
		// Each side palette gets its content and scrollbar, then is hidden.
		foreach (GameObject lateral in new[] { detalle.paletaIzq, detalle.paletaDer }) {
			Nuevo(lateral, "ScrollView/Content");
			Nuevo(lateral, "Scrollbar", typeof(Scrollbar));
			lateral.SetActive(false);
		}

		Boton(pantallaDetalle, "toolbar/btn_atras", paint.IrGaleria);
		// Undo is bound directly to the canvas drawing's own DibujoScript.
		Boton(pantallaDetalle, "toolbar/btn_deshacer", lienzo.GetComponent<DibujoScript>().RecuperarDeshacer);
		Boton(pantallaDetalle, "toolbar/btn_borrar", paint.BorrarTextura);
		GameObject botones = Nuevo(pantallaDetalle, "toolbar/pnl_botones", typeof(PnlBotonesScript), typeof(GraphicRaycaster));
		Boton(botones, "btn_slide", detalle.ToggleMenu);
		detalle.pincelesAnimator = Nuevo(botones, "btn_slide/pnl_mask", typeof(Animator)).GetComponent<Animator>();
		// The brush menu starts hidden, and so takes no touches
		detalle.pincelesAnimator.SetBool("isHidden", true);
		botones.GetComponent<GraphicRaycaster>().enabled = false;
		foreach (var (nombre, tipo) in new[] { ("btn_cubo", BotonPincelScript.TipoPincel.Relleno),
				("btn_lapiz_fino", BotonPincelScript.TipoPincel.LapizFino), ("btn_lapiz_grueso", BotonPincelScript.TipoPincel.LapizGrueso) }) {
			BotonPincelScript boton = Nuevo(botones, "btn_slide/pnl_mask/pnl_content/" + nombre, typeof(BotonPincelScript)).GetComponent<BotonPincelScript>();
			boton.tipoPincel = tipo;
			// An empty path makes Nuevo return padre itself, so the Button goes on the brush
			// object.
			Boton(boton.gameObject, "", boton.SeleccionarPincel);
			GameObject icono = Nuevo(boton.gameObject, "icono", typeof(Image));
			icono.tag = "icono_boton";
			// Substring(4) drops "btn_", so "btn_cubo" gives the sprite name "icono_cubo".
			icono.GetComponent<Image>().sprite = Icono("icono_" + nombre.Substring(4));
			// The scene's default brush is the last one, the thick pencil
			paint.botonPincelSeleccionado = boton;
		}
		// The thick pencil's icon, reused for img_selected and for the colour toggle's checkmark.
		Sprite pincelInicial = paint.botonPincelSeleccionado.transform.Find("icono").GetComponent<Image>().sprite;
		Nuevo(botones, "btn_slide/img_selected", typeof(Image)).GetComponent<Image>().sprite = pincelInicial;

		paint.dibujoPrefab = Nuevo(prefabs, "dibujo", typeof(Image), typeof(GaleriaDibujoScript));
		// As with the brushes, the Button sits on the prefab root itself.
		Boton(paint.dibujoPrefab, "", paint.dibujoPrefab.GetComponent<GaleriaDibujoScript>().Seleccionar);
		detalle.toogleColorPrefab = Nuevo(prefabs, "toggle_color", typeof(Toggle), typeof(ToggleColorScript), typeof(AspectRatioFitter));
		detalle.toogleColorPrefab.GetComponent<Toggle>().onValueChanged.AddPersistentListener(detalle.toogleColorPrefab.GetComponent<ToggleColorScript>().OnValueChanged);
		Nuevo(detalle.toogleColorPrefab, "Background", typeof(Image));
		Nuevo(detalle.toogleColorPrefab, "Background/Checkmark", typeof(Image)).GetComponent<Image>().sprite = pincelInicial;

		// GAv3 is switched on before the canvas, so it is already active when the canvas's scripts
		// start.
		analytics.SetActive(true);
		canvas.SetActive(true);
		// The canvas must stay first, because Anfitrion resizes raices[0] on "screen".
		return new List<GameObject> { canvas, analytics, prefabs };
	}

	public static List<GameObject> Opciones() {
		GameObject analytics = Raiz("GAv3"), tienda = Raiz("store"), musica = Raiz("musica"), canvas = Raiz("Canvas");
		analytics.AddComponent<GoogleAnalyticsV3>();
		tienda.AddComponent<BabyPaintStoreManager>();
		// The AudioSource is created and assigned to musicSource in one statement, before
		// activation.
		musica.AddComponent<MusicSingletonManagerScript>().musicSource = musica.AddComponent<AudioSource>();
		AjustarCanvas(canvas);

		OpcionesManagerScript opciones = Nuevo(canvas, "opciones").AddComponent<OpcionesManagerScript>();
		opciones.txtTitulo = Nuevo(canvas, "opciones/txt_titulo", typeof(Text));
		GameObject toggleMusica = Nuevo(canvas, "opciones/tgl_musica", typeof(Toggle));
		Nuevo(toggleMusica, "Label", typeof(Text));
		Nuevo(toggleMusica, "Background/Checkmark", typeof(Image));
		// The waves checkmark starts disabled.
		Nuevo(toggleMusica, "Background/CheckmarkOndas", typeof(Image)).GetComponent<Image>().enabled = false;
		// On (music muted) as the scene holds it; OpcionesManagerScript's Start turns it off
		opciones.toogleMusica = toggleMusica.GetComponent<Toggle>();
		opciones.toogleMusica.isOn = true;
		opciones.toogleMusica.onValueChanged.AddPersistentListener(opciones.cambiarEstadoMusica);
		// Each options button calls the matching OpcionesManagerScript method.
		opciones.btnCompartir = Boton(canvas, "opciones/btn_compartir", opciones.compartir);
		opciones.btnValorar = Boton(canvas, "opciones/btn_valorar", opciones.openPuntuar);
		opciones.btnMoreApps = Boton(canvas, "opciones/btn_more_apps", opciones.loadMoreappsLevel);
		opciones.btnEliminarAnuncios = Boton(canvas, "opciones/btn_eliminar_anuncios", opciones.buyNoAds);
		Nuevo(opciones.btnEliminarAnuncios, "Text", typeof(Text));
		opciones.btnRestaurarCompras = Boton(canvas, "opciones/btn_restaurar_compras", opciones.restaurarCompras);

		// The store is there before OpcionesManagerScript's Awake asks it
		foreach (GameObject raiz in new[] { analytics, tienda, musica, canvas }) {
			raiz.SetActive(true);
		}
		return new List<GameObject> { canvas, analytics, tienda, musica };
	}

	// A screen-space canvas covers the screen, its centre in the middle
	public static void AjustarCanvas(GameObject canvas) {
		// With 1080x1920, the centre is (540, 960) and the size is 1080x1920. Dividing by 2f keeps
		// odd widths exact: 1081 gives 540.5.
		canvas.transform.position = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
		((RectTransform)canvas.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
	}

	public static GameObject Raiz(string nombre) {
		// Made with a RectTransform, so the RectTransform casts in AjustarCanvas and Describir
		// hold.
		GameObject raiz = new GameObject(nombre, typeof(RectTransform));
		raiz.SetActive(false);
		return raiz;
	}

	// The object at that path below padre, made where missing, with these components
	public static GameObject Nuevo(GameObject padre, string ruta, params Type[] componentes) {
		Transform t = padre.transform;
		// Empty segments are skipped, so "" walks nowhere and returns padre.
		foreach (string nombre in ruta.Split('/', StringSplitOptions.RemoveEmptyEntries)) {
			// Matches a direct child by name; an existing child is reused, not duplicated.
			Transform hijo = t.Find(nombre);
			if (hijo == null) {
				hijo = new GameObject(nombre, typeof(RectTransform)).transform;
				hijo.SetParent(t);
				// A new child sits at its parent's origin.
				hijo.localPosition = Vector3.zero;
			}
			t = hijo;
		}
		// Components go on the last object even when it already existed, so a repeated call adds
		// them again.
		foreach (Type tipo in componentes) {
			t.gameObject.AddComponent(tipo);
		}
		return t.gameObject;
	}

	private static GameObject Boton(GameObject padre, string ruta, UnityAction alPulsar) {
		GameObject boton = Nuevo(padre, ruta, typeof(Button));
		boton.GetComponent<Button>().onClick.AddPersistentListener(alPulsar);
		return boton;
	}

	public static Sprite Icono(string nombre) {
		// A blank 1x1 texture; only the name tells icons apart, and Describir prints it.
		Sprite icono = Sprite.Create(new Texture2D(1, 1, TextureFormat.RGBA32, false), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
		icono.name = nombre;
		return icono;
	}
}
