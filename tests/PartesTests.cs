/*
 * Tests single scripts outside the full scenes. Each test builds a small tree under the Canvas
 * root that the constructor makes, attaches the script under test, and then calls Empezar to start
 * a host over that root. It then calls the script's public methods or sends taps and waits. The
 * last tests need no scene: localized strings, the list, string, colour and screen helpers, and
 * points on a Bézier curve by length.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Jobs 15 to 21: the parts that scenes and other scripts use, through their public calls on the
/// objects that a scene would give them.
/// </summary>
public class PartesTests : Prueba {
	/// <summary>
	/// A new root for each test, because xUnit builds a new instance of the class for every test.
	/// </summary>
	private readonly GameObject canvas;

	public PartesTests() {
		canvas = Escenas.Raiz("Canvas");
	}

	/// <summary>
	/// Activating the canvas runs Awake for each script below it that is not yet awake, after the
	/// test has set their fields.
	/// </summary>
	private void Empezar() {
		canvas.SetActive(true);
		host = new Anfitrion(new List<GameObject> { canvas });
	}

	/// <summary>
	/// The sprites are named "on" and "off", so the button's state can be read from its Image's
	/// sprite name.
	/// </summary>
	private OnOffButtonScript BotonOnOff(string nombre) {
		OnOffButtonScript boton = Escenas.Nuevo(canvas, nombre, typeof(Image)).AddComponent<OnOffButtonScript>();
		boton.sprite_on = Escenas.Icono("on");
		boton.sprite_off = Escenas.Icono("off");
		return boton;
	}

	[Fact]
	public void ElDialogoEntraYCadaBotonLoOcultaYAvisaASuDestino() {
		// The prefab lives under its own root. Both panels start 600 below their place and
		// inactive, and the manager shows them from a copy placed under the canvas, named with
		// "(Clone)".
		GameObject prefabs = Escenas.Raiz("prefabs"), prefab = Escenas.Nuevo(prefabs, "dialogo");
		Escenas.Nuevo(prefab, "dialogo_two_button/two_button/text", typeof(Text));
		Escenas.Nuevo(prefab, "dialogo_two_button/two_button/btn_reiniciar", typeof(Button));
		Escenas.Nuevo(prefab, "dialogo_two_button/two_button/btn_siguiente", typeof(Button));
		Escenas.Nuevo(prefab, "dialogo_info/info/text", typeof(Text));
		foreach (Transform panel in new[] { prefab.transform.Find("dialogo_two_button"), prefab.transform.Find("dialogo_info") }) {
			panel.localPosition = new Vector3(0, -600, 0);
			panel.gameObject.SetActive(false);
		}
		DialogoManager dialogos = Escenas.Nuevo(canvas, "dialogos").AddComponent<DialogoManager>();
		dialogos.dialogoMovilPrefab = prefab;
		OnOffButtonScript reiniciar = BotonOnOff("reiniciar"), siguiente = BotonOnOff("siguiente");
		Empezar();
		// Path of the two-button panel inside that copy.
		const string DOS = "Canvas/dialogo(Clone)/dialogo_two_button";

		dialogos.ShowTwoButtonPanel("¿Otra vez?", reiniciar.gameObject, "switchState", siguiente.gameObject, "switchState");
		// Tapped before the entry ends, the button runs nothing: reiniciar, which starts off,
		// stays off.
		Hacer("tap " + DOS + "/two_button/btn_reiniciar");
		Assert.False(reiniciar.isStateOn());
		Hacer("wait 1");
		Assert.Equal(Vector3.zero, host.Buscar(DOS).transform.localPosition);
		Assert.Equal("¿Otra vez?", En<Text>(DOS + "/two_button/text").text);
		// After the 1-second entry the panel sits at zero. A tap switches only that button's own
		// target, and the panel ends inactive.
		Hacer("tap " + DOS + "/two_button/btn_reiniciar", "wait 1");
		Assert.True(reiniciar.isStateOn() && siguiente.isStateOff());
		Assert.False(host.Buscar(DOS).activeSelf);

		dialogos.ShowTwoButtonPanel("¿Seguimos?", reiniciar.gameObject, "switchState", siguiente.gameObject, "switchState");
		Hacer("wait 1", "tap " + DOS + "/two_button/btn_siguiente");
		// The second button reaches its own target: siguiente turns on and reiniciar stays on.
		Assert.True(reiniciar.isStateOn() && siguiente.isStateOn());
		// Closed through cerrar() and shown again, a click runs its action once
		dialogos.ShowTwoButtonPanel("¿Seguimos?", reiniciar.gameObject, "switchState", siguiente.gameObject, "switchState");
		Hacer("wait 1");
		dialogos.cerrar();
		Hacer("wait 1");
		dialogos.ShowTwoButtonPanel("¿Seguimos?", reiniciar.gameObject, "switchState", siguiente.gameObject, "switchState");
		// siguiente was on, so one switch leaves it off; two runs would leave it on again.
		Hacer("wait 1", "tap " + DOS + "/two_button/btn_siguiente");
		Assert.True(siguiente.isStateOff());

		dialogos.ShowInfoPanel("Hola");
		// A tap right after showing leaves the info panel up. A tap after its 1-second entry hides
		// it.
		Hacer("tap Canvas", "wait 1");
		Assert.True(host.Buscar("Canvas/dialogo(Clone)/dialogo_info").activeSelf);
		Assert.Equal("Hola", En<Text>("Canvas/dialogo(Clone)/dialogo_info/info/text").text);
		Hacer("tap Canvas", "wait 1");
		Assert.False(host.Buscar("Canvas/dialogo(Clone)/dialogo_info").activeSelf);
	}

	[Fact]
	public void PuntuarAbreLaTiendaYElPanelSeDesvaneceYDesaparece() {
		GameObject panel = Escenas.Nuevo(canvas, "puntuar");
		// The fade is read from the CanvasGroup on a child of the panel.
		CanvasGroup grupo = Escenas.Nuevo(panel, "fondo", typeof(CanvasGroup)).GetComponent<CanvasGroup>();
		PuntuarScript puntuar = panel.AddComponent<PuntuarScript>();
		Empezar();

		puntuar.Puntuar();
		Assert.Equal(Cte.GAME_MARKET_URL, Application.lastOpenedURL);
		// At 0.2 s the alpha is part way through the fade.
		Hacer("wait 0.2");
		Assert.InRange(grupo.alpha, 0.01f, 0.99f);
		Hacer("wait 0.5");
		// Uses the overloaded ==, under which a destroyed object equals null; Assert.Null would
		// check only the reference.
		Assert.True(puntuar == null);
		Assert.Null(canvas.transform.Find("puntuar"));
	}

	[Fact]
	public void ElBotonOnOffCambiaEstadoYSpriteALaVez() {
		OnOffButtonScript boton = BotonOnOff("musica");
		Empezar();
		// A new button starts off.
		Assert.Equal("off", boton.GetComponent<Image>().sprite.name);

		boton.switchState();
		Assert.True(boton.isStateOn());
		Assert.Equal("on", boton.GetComponent<Image>().sprite.name);
		boton.setStateOff();
		Assert.Equal("off", boton.GetComponent<Image>().sprite.name);
	}

	[Fact]
	public void UnClicEnUnElementoInteriorLlegaAlBotonDelPadre() {
		GameObject pack = Escenas.Nuevo(canvas, "pack", typeof(Button));
		int pulsado = 0;
		pack.GetComponent<Button>().onClick.AddListener(() => pulsado++);
		PackDibujoInnerScript interior = Escenas.Nuevo(pack, "miniatura").AddComponent<PackDibujoInnerScript>();
		Empezar();

		// The inner element has no Button of its own; one OnClick must reach the parent's listener
		// exactly once.
		interior.OnClick();
		Assert.Equal(1, pulsado);
	}

	[Fact]
	public void LosTextosSiguenElIdiomaDelDispositivoYSinPackConocidoNoHayTitulo() {
		// German has no texts of its own and falls back to English. An unknown pack key gives an
		// empty title in every language.
		var casos = new[] { (SystemLanguage.Spanish, "Granja", "es"), (SystemLanguage.French, "Ferme", "fr"),
			(SystemLanguage.Portuguese, "Fazenda", "pt"), (SystemLanguage.English, "Farm", "en"), (SystemLanguage.German, "Farm", "en") };
		foreach (var (idioma, titulo, corto) in casos) {
			Application.systemLanguage = idioma;
			I18nStrings textos = I18nStrings.Instance();
			Assert.Equal(titulo, textos.getTituloPack("pack.granja"));
			Assert.Equal(corto, textos.getLanguageShort());
			Assert.Equal("", textos.getTituloPack("pack.desconocido"));
		}
	}

	[Fact]
	public void Utilidades() {
		List<int> lista = Enumerable.Range(0, 50).ToList();
		lista.Shuffle();
		Assert.Equal(Enumerable.Range(0, 50), lista.OrderBy(i => i));
		// With 50 items, the chance that a shuffle leaves the order unchanged is 1 in 50!.
		Assert.NotEqual(Enumerable.Range(0, 50), lista);
		Assert.Equal("ainprtu", string.Concat(IUtils.shuffle("pintura").OrderBy(c => c)));
		Assert.True(IUtils.areColorEquals(new Color32(255, 128, 0, 255), IUtils.createColor(255, 128, 0)));
		// The fourth argument becomes the alpha.
		Assert.Equal(128, ((Color32)IUtils.createColor(0, 0, 0, 128)).a);

		Assert.False(IUtils.isLand());
		// At 480 dpi the device is not a tablet, so phone sizes are used. At 2048 x 1536 and 160
		// dpi it is landscape and gets tablet sizes.
		AndroidJavaObject.densityDpi = 480;
		Assert.False(IUtils.isTablet());
		Assert.Equal(new[] { Cte.PHONE_WIDTH, Cte.PHONE_HEIGHT }, new[] { IUtils.getWidth(), IUtils.getHeight() });
		Screen.width = 2048;
		Screen.height = 1536;
		AndroidJavaObject.densityDpi = 160;
		Assert.True(IUtils.isLand());
		Assert.Equal(new[] { Cte.TABLET_WIDTH, Cte.TABLET_HEIGHT }, new[] { IUtils.getWidth(), IUtils.getHeight() });
	}

	[Fact]
	public void LosColoresSeComparanHastaLasMilesimasSinAlfa() {
		// Rounding to thousandths would split 0.5004 (0.500) from 0.5009 (0.501) and join 0.4999
		// with 0.5. These two cases ask for truncation instead: 0.500 = 0.500, and 0.499 ≠ 0.500.
		// The 0.2 alpha shows that alpha is not compared.
		Assert.True(IUtils.areColorEquals(new Color(0.5004f, 0, 1, 1), new Color(0.5009f, 0, 1, 0.2f)));
		Assert.False(IUtils.areColorEquals(new Color(0.4999f, 0, 1), new Color(0.5f, 0, 1)));
	}

	[Fact]
	public void UnPuntoDeLaCurvaSegunLaFraccionDeSuLongitud() {
		// x = 3t³: by length, half way is x = 1.5, where t = 0.5 would give 0.375
		LTBezier curva = new LTBezier(Vector3.zero, Vector3.zero, Vector3.zero, new Vector3(3, 0, 0), 0.01f);
		// The straight curve from 0 to 3 is 3 long.
		Assert.Equal(3, curva.length, 3);
		Assert.Equal(1.5f, curva.point(0.5f).x, 2);
		Assert.Equal(3, curva.point(1).x, 3);
	}
}
