using Model;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Switches the paint screen between the bottom palette in portrait and the two side palettes in
/// landscape by re-parenting the same toggles.
/// </summary>
public class PantallaDetalleScript : ScreenSizeListener {
	/// <summary>
	/// Referencia al controlador principal, el cual controla la galeria, lienzo, pincel y paleta
	/// Es necesario para instanciar el boton del pincel
	/// </summary>
	public PaintManagerScript paintManager;
	/// <summary>
	/// Referencia a la transformada del lienzo donde se pinta el dibujo
	/// Para poder girar la pantalla es necesario modificar el tamaño del lienzo con un script
	/// </summary>
	public RectTransform lienzo;
	/// <summary>
	/// Panel que contiene toda la paleta de colores y los pinceles
	/// Se utiliza en el modo portrait
	/// </summary>
	public GameObject paleta;
	/// <summary>
	/// Paneles de la paleta lateral que se utiliza en modo landscape
	/// Fila de arriba y fila de abajo
	/// </summary>
	public GameObject paletaIzq, paletaDer;
	/// <summary>
	/// Flechas (Anterior / Siguiente) en modo landscape
	/// </summary>
	public GameObject flechaAnterior, flechaSiguiente;
	/// <summary>
	/// Conjunto de botones de colores en la paleta de pintura
	/// Al no poder crearlos desde el editor de Unity, lo haremos desde C# en tiempo de ejecución
	/// </summary>
	public GameObject toogleColorPrefab;
  
	// Variable para modificar la posición ínicial de la barra del scroll individual de arriba que aparece en modo portrait
	// Si no la posicionamos debidamente, aparece la barra del scroll del pincel cuando abre la opción del pincel
	private bool portraitScrollbarPositioned;
	// Para mover los pideles de arriba
	public Animator pincelesAnimator;

	/// <summary>
	/// The raycaster is enabled only when the menu becomes visible, so hidden brushes do not take
	/// touches.
	/// </summary>
	public void ToggleMenu() {
		bool isHidden = this.pincelesAnimator.GetBool("isHidden");
		pincelesAnimator.SetBool("isHidden", !isHidden);
		this.pincelesAnimator.GetComponentInParent<GraphicRaycaster>().enabled = isHidden;
	}

	/// <summary>
	/// The colour buttons must exist before the first layout pass, which moves them between panels.
	/// </summary>
	void Start () {
		/* Instanciamos los botones de tipo de pincel en la paleta deshabilitada */
		InstanciarBotonesColor();
		OnChangeScreenSize (Screen.width, Screen.height);
	}

	/// <summary>
	/// Evento disparado por cada script que necesita realizar modificaciones cuando se cambia el tamaño de pantalla
	/// </summary>
	public override void OnChangeScreenSize(float newWidth, float newHeight) {
		// Comprobamos si estamos en modo landscape
		// Para ello la anchura debe ser mayor que la altura
		if (newWidth > newHeight) {
			// Activamos los paneles para la paleta lateral aunque no sea visible
			// Es necesario para instanciar de ahi los hijos
			paletaIzq.SetActive(true);
			paletaDer.SetActive(true);

			// Obtenemos los paneles para cada fila de la paleta
			Transform paletaIzqContent = paletaIzq.transform.FindChild ("ScrollView/Content");
			Transform paletaDerContent = paletaDer.transform.FindChild ("ScrollView/Content");

			// Activamos los botones de las flechas anterior / siguiente porque en el modo landscape si
			// son visibles
			flechaAnterior.SetActive(true);
			flechaSiguiente.SetActive(true);
			
			// Cambiamos los margenes del lienzo para utilizar todo el espacio disponible en modo landscape
			lienzo.offsetMax = new Vector2(0,0);
			lienzo.offsetMin = new Vector2(0,20);

			// Movemos los botones de color que estaban en la paleta ocultada a los paneles de la paleta lateral
			ToggleColorScript[] toggles = paleta.transform.FindChild("pnl/ScrollView/Content/pnl_sup").GetComponentsInChildren<ToggleColorScript>();
			foreach(ToggleColorScript toggle in toggles) {
				toggle.transform.SetParent(paletaIzqContent);
				// Modificamos la propiedad para que se adapte a la altura del panel
				toggle.GetComponent<AspectRatioFitter>().aspectMode = AspectRatioFitter.AspectMode.HeightControlsWidth;
			}

			toggles = paleta.transform.FindChild("pnl/ScrollView/Content/pnl_inf").GetComponentsInChildren<ToggleColorScript>();
			foreach(ToggleColorScript toggle in toggles) {
				toggle.transform.SetParent(paletaDerContent);
				// Modificamos la propiedad para que se adapte a la altura del panel
				toggle.GetComponent<AspectRatioFitter>().aspectMode = AspectRatioFitter.AspectMode.HeightControlsWidth;
			}

			// Movemos los botones de pincel que estaban en la paleta ocultada a los paneles de la paleta lateral
			TogglePincelScript[] togglesPincel = paleta.transform.FindChild("pnl/ScrollView/Content/pnl_sup").GetComponentsInChildren<TogglePincelScript>();
			foreach(TogglePincelScript togglePincel in togglesPincel) {
				togglePincel.transform.SetParent(paletaIzqContent);
			}
			
			togglesPincel = paleta.transform.FindChild("pnl/ScrollView/Content/pnl_inf").GetComponentsInChildren<TogglePincelScript>();
			foreach(TogglePincelScript togglePincel in togglesPincel) {
				togglePincel.transform.SetParent(paletaDerContent);
			}

			// Desactivamos paleta de pintura
			paleta.SetActive(false);

			// Situamos la barra de scroll de cada panel en su posicion correcta
			paletaIzq.transform.FindChild ("Scrollbar").GetComponent<Scrollbar> ().value = 1;
			paletaDer.transform.FindChild ("Scrollbar").GetComponent<Scrollbar> ().value = 1;

		} else {
			// Paleta de pintura en la parte inferior
			paleta.SetActive(true);

			// Desactivamos toda la informacion de la paleta lateral, y en su lugar mostramos
			// la que se encuentra en la parte inferior de la pantalla
			flechaAnterior.SetActive(false);
			flechaSiguiente.SetActive(false);

			// Cambiamos los margenes del lienzo para dejar el espacio suficiente para la paleta
			// inferior en modo portrait
			lienzo.offsetMax = new Vector2(-10, -10);
			lienzo.offsetMin = new Vector2(10, 310);


			// Obtenemos los paneles de los toggle tanto para colores como para pinceles
			Transform sup = paleta.transform.FindChild("pnl/ScrollView/Content/pnl_sup");
			Transform inf = paleta.transform.FindChild("pnl/ScrollView/Content/pnl_inf");

			// Recuperamos los botones de color de la paleta lateral y los
			// situamos a su posicion correspondiente en la paleta inferior
			ToggleColorScript[] toggles = paletaIzq.GetComponentsInChildren<ToggleColorScript>();
			foreach(ToggleColorScript toggle in toggles) {
				toggle.transform.SetParent(sup);
			}
			
			toggles = paletaDer.GetComponentsInChildren<ToggleColorScript>();
			foreach(ToggleColorScript toggle in toggles) {
				toggle.transform.SetParent(inf);
			}

			// Recuperamos los botones de pincel de la paleta lateral y los
			// situamos a su posicion correspondiente en la paleta inferior
			TogglePincelScript[] togglePinceles = paletaIzq.GetComponentsInChildren<TogglePincelScript>();
			foreach(TogglePincelScript togglePincel in togglePinceles) {
				togglePincel.transform.SetParent(sup);
			}
			
			togglePinceles = paletaDer.GetComponentsInChildren<TogglePincelScript>();
			foreach(TogglePincelScript togglePincel in togglePinceles) {
				togglePincel.transform.SetParent(inf);
			}

			// Desactivamos ambos paneles de la paleta lateral
			paletaIzq.SetActive(false);
			paletaDer.SetActive(false);

			// Si es la primera vez que posicionamos las barras del panel de arriba de la paleta
			// en modo portrait lo hacemos una vez evitando saltos cuando se seleccione el pincel
			// ya que ese panel tiene que aparecer una barra en la posicion de abajo
			if (!this.portraitScrollbarPositioned) {
				this.portraitScrollbarPositioned = true;
				Scrollbar[] scrollbars = paleta.transform.FindChild("pnl").GetComponentsInChildren<Scrollbar>();
				foreach(Scrollbar scrollBar in scrollbars) {
					scrollBar.value = 0;
				}
			}
			paleta.transform.FindChild("pnl/Scrollbar").GetComponent<Scrollbar> ().value = 0;
		}
	}


	/// <summary>
	/// Builds two rows of 13 toggles: the first table goes to the top row, the second to the
	/// bottom; all share one ToggleGroup so only one colour is on.
	/// </summary>
	private void InstanciarBotonesColor(){
		

		Color32[] colores = new Color32[]{
			new Color32(255,255,255,255),
			new Color32(  15,  15,  15,245),
			new Color32(255,242,  0,255),
			new Color32(255,201, 14,255),
			new Color32(255,127, 29,255),
			new Color32(237, 28, 36,255),			
			new Color32(255,  0,  0,255),			
			new Color32(136,  0, 21,255),
			new Color32(181,230, 29,255),
			new Color32(128,128,  0,255),
			new Color32( 34,177, 76,255),			
			new Color32(  0,255,  0,255),
			new Color32(  0,140,  0,255),			
		};

		Color32[] colores2 = new Color32[]{
			new Color32(195,195,195,255),
			new Color32(127,127,127,255),
			new Color32(153,217,234,255),
			new Color32(  0,162,232,255),
			new Color32(112,146,190,255),
			new Color32( 63, 72,204,255),
			new Color32(127,  0,255,255),
			new Color32(  0,  0,255,255),
			new Color32(239,228,176,255),
			new Color32(185,122, 87,255),
			new Color32(255,174,201,255),
			new Color32(255,  0,255,255),
			new Color32(163, 73,164,255)
		};
		
		
		
		Transform parentSuperior = paleta.transform.FindChild("pnl/ScrollView/Content/pnl_sup");
		Transform parentInferior = paleta.transform.FindChild("pnl/ScrollView/Content/pnl_inf");
		
		foreach (Color color in colores){
			InstanciarBotonColor(color, parentSuperior);
		}
		
		foreach (Color color in colores2){
			InstanciarBotonColor(color, parentInferior);
		}
	}


	private void InstanciarBotonColor(Color color, Transform parentTransform){
		GameObject botonColor = Instantiate(toogleColorPrefab) as GameObject;
		botonColor.transform.SetParent(parentTransform);
		botonColor.GetComponent<Toggle>().group = paleta.GetComponent<ToggleGroup>();
		botonColor.transform.localScale = new Vector3(1,1,1);
		botonColor.GetComponent<ToggleColorScript>().SetColor(color);
	}
}
