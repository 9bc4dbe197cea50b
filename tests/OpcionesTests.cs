/*
 * Opens the options scene through a fresh host in each test and checks its texts, music toggle,
 * share, rating, more-apps, store and back actions. Results are read from the scene's components,
 * the text gathered in salida, the Application fields that the actions set, and the store's item
 * balance.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Jobs 12 to 14, on the options scene that the start builds, driven by the start's own actions.
/// </summary>
public class OpcionesTests : Prueba {
	/// <summary>
	/// Path prefix under which every options control is looked up.
	/// </summary>
	private const string OPCIONES = "Canvas/opciones/";

	/// <summary>
	/// Nothing here resets the engine between two calls, so opening twice leaves the first scene's
	/// objects alive, and the music-player test counts on that.
	/// </summary>
	private void Abrir() {
		host = new Anfitrion(Escenas.Opciones());
	}

	[Fact]
	public void AbreLasOpcionesEnElIdiomaDelDispositivo() {
		// Set before building, so the scene's texts come out in Spanish.
		Application.systemLanguage = SystemLanguage.Spanish;
		Abrir();

		Assert.Equal("Opciones", En<Text>(OPCIONES + "txt_titulo").text);
		Assert.Equal("Música", En<Text>(OPCIONES + "tgl_musica/Label").text);
		Assert.Equal("Eliminar anuncios", En<Text>(OPCIONES + "btn_eliminar_anuncios/Text").text);
		Assert.True(host.Buscar(OPCIONES + "btn_eliminar_anuncios").activeSelf);
		Assert.False(host.Buscar(OPCIONES + "btn_restaurar_compras").activeSelf);
		// Off while the music plays: the toggle is on when the music is muted, as the restart test
		// shows.
		Assert.False(En<Toggle>(OPCIONES + "tgl_musica").isOn);
		Assert.Contains("[analytics] screen Opciones", salida.ToString());
	}

	[Fact]
	public void LaMusicaSeApagaYSeEnciende() {
		Abrir();
		AudioSource musica = En<AudioSource>("musica");
		Image ondas = En<Image>(OPCIONES + "tgl_musica/Background/CheckmarkOndas");
		Assert.True(musica.isPlaying && ondas.enabled);

		Hacer("tap " + OPCIONES + "tgl_musica");
		Assert.False(musica.isPlaying || ondas.enabled);
		Hacer("tap " + OPCIONES + "tgl_musica");
		Assert.True(musica.isPlaying && ondas.enabled);
	}

	[Fact]
	public void LaMusicaApagadaSigueAsiAlVolverAEmpezarYSoloHayUnReproductor() {
		Abrir();
		Hacer("tap " + OPCIONES + "tgl_musica");
		// The player taken after muting must be the same instance once the scene is opened again
		// in the same run.
		MusicSingletonManagerScript reproductor = MusicSingletonManagerScript.getInstance();
		Abrir();
		Assert.Same(reproductor, MusicSingletonManagerScript.getInstance());
		Assert.Single(Object.FindObjectsOfType<MusicSingletonManagerScript>());

		// Engine.Reset drops PlayerPrefs' values in memory, so a toggle that is on again
		// afterwards shows that the muted state survives through saved data. The folder is put
		// back so the reopened scene looks in the same place.
		string carpeta = Application.persistentDataPath;
		Engine.Reset();
		Application.persistentDataPath = carpeta;
		Abrir();
		Assert.True(En<Toggle>(OPCIONES + "tgl_musica").isOn);
		Assert.False(En<AudioSource>("musica").isPlaying);
		Assert.False(En<Image>(OPCIONES + "tgl_musica/Background/CheckmarkOndas").enabled);
	}

	[Fact]
	public void CompartirValorarMasAppsCompraRestaurarYSalir() {
		Abrir();
		Hacer("tap " + OPCIONES + "btn_compartir", "tap " + OPCIONES + "btn_valorar");
		Assert.Contains("[share] I'm playing Baby Paint on my device!!! " + Cte.GAME_WEB_URL, salida.ToString());
		Assert.Equal(Cte.GAME_MARKET_URL, Application.lastOpenedURL);
		Hacer("tap " + OPCIONES + "btn_more_apps");
		Assert.Equal("moreapps", Application.lastLoadedLevel);

		Hacer("tap " + OPCIONES + "btn_eliminar_anuncios", "tap " + OPCIONES + "btn_restaurar_compras");
		// The purchase is refused, so the balance checked below stays at 0.
		Assert.Contains("[store] purchase of no_ads refused", salida.ToString());
		Assert.Contains("[store] restore purchases", salida.ToString());
		Assert.Equal(0, Object.FindObjectOfType<BabyPaintStoreManager>().GetItemBalance("no_ads"));
		// Back from the options loads the packs level.
		Hacer("back");
		Assert.Equal("packs", Application.lastLoadedLevel);
	}

	[Fact]
	public void ConAnunciosYaEliminadosSeOcultaElBoton() {
		// The balance is set through a static call before the scene is built, and the finally
		// block puts it back to 0 so that other tests see no purchase.
		BabyPaintStoreManager.SetItemBalance("no_ads", 1);
		try {
			Abrir();
			Assert.False(host.Buscar(OPCIONES + "btn_eliminar_anuncios").activeSelf);
		} finally {
			BabyPaintStoreManager.SetItemBalance("no_ads", 0);
		}
	}
}
