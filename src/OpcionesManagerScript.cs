/*
 * Drives the options screen. Awake hides store buttons based on the no_ads balance, and Start
 * localizes the texts and syncs the music toggle. The public methods are button handlers: each
 * logs an analytics event when Cte.GA_ENABLED is set, then forwards to the store manager, the
 * music singleton, native sharing or the market URL. Escape and Salir both return to the "packs"
 * scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class OpcionesManagerScript : MonoBehaviour {
	public GameObject puntuarPanelPrefab;
	public Toggle toogleMusica;
	public GameObject txtTitulo;

	// Botones para ocultarlos si ya se compraron
	public GameObject btnMoreApps;
	public GameObject btnValorar;
	public GameObject btnCompartir;
	public GameObject btnEliminarAnuncios;
	public GameObject btnRestaurarCompras;

	private GoogleAnalyticsV3 googleAnalytics;
	private BabyPaintStoreManager babyPaintStoreManager;
	private I18nStrings i18nStrings;

	void Awake(){
		this.babyPaintStoreManager = GameObject.FindObjectOfType<BabyPaintStoreManager>();
		// Si ya se han eliminado los anuncios no mostramos la opcion de eliminarlos
		if (this.babyPaintStoreManager.GetItemBalance ("no_ads") > 0) {
			btnEliminarAnuncios.SetActive(false);
		}
		
		// Ocultamos de momento el boton de restaurar compras
		btnRestaurarCompras.SetActive (false);
	}

	// Use this for initialization
	void Start () {
		if (Cte.GA_ENABLED) {
			// googleAnalytics is only assigned when GA_ENABLED is set, and every handler checks
			// the same flag before using it.
			googleAnalytics = GameObject.FindObjectOfType<GoogleAnalyticsV3> ();
			googleAnalytics.LogScreen ("Opciones");
		}
		i18nStrings = I18nStrings.Instance ();
		txtTitulo.GetComponentInChildren<Text>().text = i18nStrings.getOpcionesTitle();
		toogleMusica.GetComponentInChildren<Text>().text = i18nStrings.getBtnMusica();
		// Guarded because the remove-ads button may have no Text child.
		if(btnEliminarAnuncios.GetComponentInChildren<Text>() != null){
			btnEliminarAnuncios.GetComponentInChildren<Text>().text = i18nStrings.getBtnEliminarAnuncios();
		}
		// The toggle's isOn means "music disabled", matching SetMusicDisabled. It is only forced
		// to false when music is on, so a disabled state keeps whatever value the scene set.
		bool musicEnabled = PlayerPrefs.GetInt("MusicDisabled") == 0 ? true : false;
		if (musicEnabled) {
			toogleMusica.isOn = false;
		}
	}
	
	public void loadMoreappsLevel() {
		if (Cte.GA_ENABLED) {
			googleAnalytics.LogEvent (new EventHitBuilder ().SetEventCategory ("Promocion") .SetEventAction ("Moreapps"));
		}
		MoreappsSingletonScript.loadMoreappsLevelStatic();
	}

	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Salir();
		}
	}

	public void Salir() {
		Application.LoadLevel("packs");
	}

	public void compartir() {
		if (Cte.GA_ENABLED) {
			googleAnalytics.LogEvent (new EventHitBuilder ().SetEventCategory ("Promocion") .SetEventAction ("Social") .SetEventLabel ("Share"));
		}
		NativeUtils.CompartirMensaje (i18nStrings.getShareText());
	}
	
	public void openPuntuar() {
		if (Cte.GA_ENABLED) {
			googleAnalytics.LogEvent (new EventHitBuilder ().SetEventCategory ("Promocion") .SetEventAction ("Rate"));
		}
		Application.OpenURL(Cte.GAME_MARKET_URL);
	}

	public void buyNoAds(){
		if (Cte.GA_ENABLED) {
			googleAnalytics.LogEvent (new EventHitBuilder ().SetEventCategory ("Billing").SetEventAction ("Buy").SetEventLabel ("noads"));
		}
		babyPaintStoreManager.buyNoAds();
	}
	
	public void restaurarCompras(){
		if (Cte.GA_ENABLED) {
			googleAnalytics.LogEvent (new EventHitBuilder ().SetEventCategory ("Billing").SetEventAction ("Restore"));
		}
		babyPaintStoreManager.restaurarCompras ();
	}

	public void cambiarEstadoMusica() {
		if(MusicSingletonManagerScript.getInstance() != null) {
			// An on toggle passes true and stops playback. Without a music singleton, only the
			// analytics log and the icon change.
			MusicSingletonManagerScript.getInstance().SetMusicDisabled(toogleMusica.isOn);
		}
		if (Cte.GA_ENABLED) {
			// The label logs the enabled state, which is the inverse of isOn.
			googleAnalytics.LogEvent (new EventHitBuilder ().SetEventCategory ("Config").SetEventAction ("Musica").SetEventLabel ((!toogleMusica.isOn).ToString()));
		}
		// The waves checkmark image is visible only while music is enabled.
		toogleMusica.transform.Find ("Background/CheckmarkOndas").GetComponent<Image> ().enabled = !toogleMusica.isOn;
	}
}
