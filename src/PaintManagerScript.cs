using Model;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Controls the gallery and paint screens of the selected pack, moving them horizontally, and holds
/// the chosen colour and brush.
/// </summary>
public class PaintManagerScript : ScreenSizeListener {
	private const int DIF_POSICION_PANTALLAS = 1;

	public GameObject dibujoPrefab;
	public GameObject pantallaGaleria;
	public GameObject pantallaDetalle;
	public ToggleColorScript toggleSeleccionado;
	public BotonPincelScript botonPincelSeleccionado;
	public GridLayoutGroup gridLayoutGroupGaleria;

	// Dibujo mostrado en la pantalla de detalle
	private DibujoScript imagenDibujo;
	// Pool de dibujos de la galeria
	private GaleriaDibujoScript[] dibujos;
	// Indice del dibujo mostrado en el detalle
	private int indiceDibujoSeleccionado = -1;
	// Pantalla actualmente activa: galeria | detalle
	private string pantallActiva = "galeria";
	private GoogleAnalyticsV3 googleAnalytics;
	private I18nStrings i18nStrings;

	void Start () {
		if (Cte.GA_ENABLED) {
			googleAnalytics = GameObject.FindObjectOfType<GoogleAnalyticsV3> ();
		}
		i18nStrings = I18nStrings.Instance ();


		// Paths passed to FindChild must match the scene hierarchy; a renamed child yields null
		// and a later exception.
		RectTransform listaGaleria = (RectTransform)pantallaGaleria.transform.FindChild ("galeria/ScrollView");
		pantallaGaleria.transform.FindChild ("toolbar/txt_titulo").GetComponent<Text>().text = i18nStrings.getTituloPack (ConfigManager.packSeleccionado.name);


		imagenDibujo = pantallaDetalle.transform.GetComponentInChildren<DibujoScript>();
		RectTransform content = (RectTransform)listaGaleria.Find("Content");
		
		//Establece el número de dibujos del pool en funcion de los lienzos definidos en el pack
		dibujos = new GaleriaDibujoScript[ConfigManager.packSeleccionado.lienzos.Count];
		
		// One gallery entry per canvas, in pack order, so the index into dibujos matches the index
		// into lienzos.
		for (int i=0; i<ConfigManager.packSeleccionado.lienzos.Count; i++){
			LienzoDto lienzoDto = ConfigManager.packSeleccionado.lienzos[i];
			Sprite miniatura = Resources.Load<Sprite> ("Sprites/lienzos/" + lienzoDto.path);
			// A previously saved PNG in persistent data takes priority over the resource sprite;
			// null means nothing is saved yet.
			Texture2D texture = LeerTextura (miniatura.name, miniatura.texture.width, miniatura.texture.height);

			if (texture == null) {
				texture = cargarTexturaOriginal (miniatura);
			}
			
			// When Sprite.Create fails, the entry shows the original canvas instead.
			GameObject dibujoGO = Instantiate (dibujoPrefab) as GameObject;
			Image imgDibujo = dibujoGO.GetComponent<Image> ();

			try {
				imgDibujo.sprite = Sprite.Create (texture, new Rect(0,0,miniatura.texture.width, miniatura.texture.height), new Vector2(0.5f,0.5f));
				imgDibujo.sprite.name = miniatura.name;
				
			} catch (System.ArgumentException) {
				//Mensaje de error
				//Posiblemente porque la resolucion a la que se ha aumentado la imagen es superior a la permitida por el SO
				//Se carga la textura original
				texture = cargarTexturaOriginal (miniatura);
				imgDibujo.sprite = Sprite.Create (texture, new Rect(0,0,miniatura.texture.width, miniatura.texture.height), new Vector2(0.5f,0.5f));
				imgDibujo.sprite.name = miniatura.name;
			}

			dibujos[i] = dibujoGO.GetComponent<GaleriaDibujoScript>();
			dibujoGO.transform.SetParent(content);
			dibujoGO.transform.localScale = new Vector3(1,1,1);
		}

		// Llamamos al evento manualmente para que posicione la lista de dibujos correctamente en pantalla
		OnChangeScreenSize (Screen.width, Screen.height);

		// Se establece el color de pintura seleccionado por defecto
		ToggleColorScript[] coloresSup = pantallaDetalle.transform.FindChild("detalle/paleta/pnl/ScrollView/Content/pnl_sup").GetComponentsInChildren<ToggleColorScript>();

		// Comprobamos que existen elementos, porque en el layout vertical puede que no esten activos
		if (coloresSup.Length == 0) {
			coloresSup = pantallaDetalle.transform.FindChild("detalle/paleta_izq/ScrollView/Content").GetComponentsInChildren<ToggleColorScript>();
		}

		// Index 1 is the second colour of the top row, the dark one in the colour table; this
		// needs at least two colour toggles to exist by now.
		toggleSeleccionado = coloresSup [1];
		toggleSeleccionado.GetComponent<Toggle> ().isOn = true;
	}

	// Cargamos el PNG desde disco ya que Sprite.Create produce una excepcion cuando la textura a partir de la que se crea es superior a la resolucion permitida
	private Texture2D cargarTexturaOriginal(Sprite sprite){
		// RGB24 drops alpha, so the copy is opaque whatever the source sprite holds.
		Texture2D t = new Texture2D(sprite.texture.width, sprite.texture.height, TextureFormat.RGB24, false);

		Color[] puntosTextura = sprite.texture.GetPixels ();
		t.SetPixels (puntosTextura);
		t.Apply ();

		return t;
	}

	/// <summary>
	/// Width and height only size the initial texture; LoadImage replaces them with the PNG's own
	/// dimensions.
	/// </summary>
	public Texture2D LeerTextura(string savedImageName, int width, int height){
		//load texture from persistent data
		if (System.IO.File.Exists (Application.persistentDataPath + "/" + savedImageName + ".png")) {
			var dataRead = System.IO.File.ReadAllBytes (Application.persistentDataPath + "/" + savedImageName + ".png");
			Texture2D tex = new Texture2D (width, height, TextureFormat.RGB24, false);
			tex.LoadImage (dataRead);
			return tex;
		}

		return null;
	}

	/// <summary>
	/// If the drawing is not in the pool the index stays -1, and BorrarTextura then does nothing.
	/// </summary>
	public void SeleccionarDibujo(GaleriaDibujoScript dibujo){
		indiceDibujoSeleccionado = -1;
		
		// Buscamos el indice que ocupa el dibujo que se ha seleccionado
		for (int i=0; i<dibujos.Length && indiceDibujoSeleccionado==-1; ++i){
			if (dibujos[i] == dibujo){
				indiceDibujoSeleccionado = i;
			}
		}

		IrDetalle (dibujo);
	}

	/// <summary>
	/// Wraps from the last drawing to the first; with an index of -1 it moves to the first drawing.
	/// </summary>
	public void SeleccionarDibujoSiguiente(){
		++indiceDibujoSeleccionado;
		if (indiceDibujoSeleccionado >= dibujos.Length){
			indiceDibujoSeleccionado = 0;
		}
		
		imagenDibujo.EstablecerDibujo(dibujos[indiceDibujoSeleccionado]);

		if (Cte.GA_ENABLED) {
			googleAnalytics.LogEvent (new EventHitBuilder ().SetEventCategory ("Lienzo").SetEventAction (ConfigManager.packSeleccionado.name).SetEventLabel (dibujos [indiceDibujoSeleccionado].GetSprite ().name));
		}
	}

	/// <summary>
	/// Wraps from the first drawing to the last.
	/// </summary>
	public void SeleccionarDibujoAnterior(){
		--indiceDibujoSeleccionado;
		if (indiceDibujoSeleccionado < 0){
			indiceDibujoSeleccionado = dibujos.Length - 1;
		}
		
		imagenDibujo.EstablecerDibujo(dibujos[indiceDibujoSeleccionado]);
		
		if (Cte.GA_ENABLED) {
			googleAnalytics.LogEvent (new EventHitBuilder ().SetEventCategory ("Lienzo").SetEventAction (ConfigManager.packSeleccionado.name).SetEventLabel (dibujos [indiceDibujoSeleccionado].GetSprite ().name));
		}
	}

	/// <summary>
	/// Both tweens take 0.5 s; the detail panel is reset off-screen first so it always slides in
	/// from the right.
	/// </summary>
	private void IrDetalle(GaleriaDibujoScript dibujo){
		if (Cte.GA_ENABLED) {
			googleAnalytics.LogEvent (new EventHitBuilder ().SetEventCategory ("Lienzo").SetEventAction (ConfigManager.packSeleccionado.name).SetEventLabel (dibujo.GetSprite ().name));
		}

		AdmobManager.HideBannerStatic ();

		pantallActiva = "detalle";
		DesctivarPanelDetalle ();
		imagenDibujo.EstablecerDibujo (dibujo);

		// Centres are at multiples of half the width: gallery at -w/2, detail at w/2, i.e. one
		// screen apart. With w = 1080 they end at -540 and 540.
		LeanTween.moveX (pantallaGaleria, -ScreenSizeCanvasHandler.currentWidth/2, 0.5f);
		LeanTween.moveX (pantallaDetalle, ScreenSizeCanvasHandler.currentWidth/2, 0.5f).setOnComplete (DesctivarGaleria);
	}

	public void SeleccionarColor(ToggleColorScript toggleColor){
		toggleSeleccionado = toggleColor;
	}

	/// <summary>
	/// Copies the brush icon into every colour toggle's checkmark so the selected colour shows the
	/// active brush.
	/// </summary>
	public void SeleccionarPincelBoton(BotonPincelScript botonPincel){
		botonPincelSeleccionado = botonPincel;

		// Establecemos el mismo icono de boton que esta seleccionado a los toggle color para que se vea
		ToggleColorScript[] togglesColores = GameObject.FindObjectsOfType<ToggleColorScript>();
		
		Sprite spriteIcono = botonPincelSeleccionado.transform.FindChild("icono").GetComponent<Image>().sprite;
		foreach(ToggleColorScript toggleColor in togglesColores) {
			toggleColor.transform.FindChild("Background/Checkmark").GetComponent<Image>().sprite = spriteIcono;
		}
		
		// Establecemos el icono del boton pincel de la barra superior
		pantallaDetalle.transform.FindChild("toolbar/pnl_botones/btn_slide/img_selected").GetComponent<Image>().sprite = spriteIcono;
	}

	public Color GetColorSeccionado(){
		return toggleSeleccionado.GetColor();
	}
	
	public BotonPincelScript.TipoPincel GetPincelSeccionado(){
		return botonPincelSeleccionado.GetTipoPincel();
	}

	/// <summary>
	/// Mirror of IrDetalle: the gallery returns to w/2 and the detail panel to 3w/2, e.g. 540 and
	/// 1620 for w = 1080.
	/// </summary>
	public void IrGaleria(){
		AdmobManager.ShowBannerStatic ();

		pantallActiva = "galeria";
		indiceDibujoSeleccionado = -1;
		DesctivarGaleria ();
		
		LeanTween.moveX (pantallaGaleria, ScreenSizeCanvasHandler.currentWidth/2, 0.5f);
		LeanTween.moveX (pantallaDetalle, ScreenSizeCanvasHandler.currentWidth*3/2, 0.5f).setOnComplete (DesctivarPanelDetalle);
	}

	public void DesctivarPanelDetalle(){
		pantallaDetalle.transform.position = new Vector3(ScreenSizeCanvasHandler.currentWidth*3/2, pantallaDetalle.transform.position.y, pantallaDetalle.transform.position.z);
	}

	public void DesctivarGaleria(){
		pantallaGaleria.transform.position = new Vector3(-ScreenSizeCanvasHandler.currentWidth/2, pantallaGaleria.transform.position.y, pantallaGaleria.transform.position.z);
	}

	/// <summary>
	/// Only acts while a drawing is open; the gallery thumbnail is updated with the sprite returned
	/// by the detail image.
	/// </summary>
	public void BorrarTextura(){
		if (indiceDibujoSeleccionado > -1) {
			// Borramos la textura en la imagen del detalle
			Sprite miniatura = imagenDibujo.BorrarTextura ();

			// Actualizamos la textura en la imagen de la galeria
			if (miniatura != null) {
				dibujos [indiceDibujoSeleccionado].SetSprite (miniatura);
			}
		}
	}

	/// <summary>
	/// The Escape key acts as the Android back button: from the gallery it leaves the scene, from
	/// the detail it goes back to the gallery.
	/// </summary>
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			if (pantallActiva == "galeria") {
				Salir();
			} else {
				IrGaleria();
			}
		}
	}

	public string GetPantallActiva(){
		return pantallActiva;
	}

	public void Salir() {
		Application.LoadLevel ("packs");
	}

	/// <summary>
	/// Also called from Start before any tween. The hidden screen is pushed well off-screen (3w or
	/// -2w) so it stays out of view after a resize.
	/// </summary>
	public override void OnChangeScreenSize(float newWidth, float newHeight){
		// Colocamos las pantallas de galeria y detalla a la nueva dimensiones
		// con pantalla detalle o galeria actual, posicionamos la otra
		if ("galeria".Equals(pantallActiva)) {
			pantallaDetalle.transform.position = new Vector3(ScreenSizeCanvasHandler.currentWidth*3, pantallaDetalle.transform.position.y, pantallaDetalle.transform.position.z);
		} else {
			pantallaGaleria.transform.position = new Vector3(-ScreenSizeCanvasHandler.currentWidth*2, pantallaGaleria.transform.position.y, pantallaGaleria.transform.position.z);
		}

		// Landscape when width exceeds height; a square screen counts as portrait.
		if (newWidth > newHeight) {
			// Al girar la pantalla, la galeria debe tener muchos mas dibujos en pantalla
			// por lo que cambiamos los valores de la separacion y margenes de la galeria
			gridLayoutGroupGaleria.cellSize = new Vector2(220, 220);
			gridLayoutGroupGaleria.spacing = new Vector2(20, 15);
		} else {
			gridLayoutGroupGaleria.cellSize = new Vector2(200, 200);
			gridLayoutGroupGaleria.spacing = new Vector2(15, 15);
		}
	}
}
