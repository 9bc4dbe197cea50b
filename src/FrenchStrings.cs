/**
 * Clase de textos en francés
 **/
public class FrenchStrings : I18nStrings
{
	/// <summary>
	/// Only texts that differ are overridden; getAppName and the language helpers come from
	/// I18nStrings.
	/// </summary>
	public override string getBackAgain(){
		return "Appuyez à nouveau pour revenir au menu";
	}
	public override string getNewsTitle(){
		return "Nouveau";
	}
	public override string getBtnMoreApps(){
		return "Plus de Cylavel Dev";
	}
	public override string getBtnEliminarAnuncios(){
		return "Supprimer les annonces";
	}
	public override string getBtnRestaurarCompras(){
		return "Restaurer achats";
	}
	public override string getBtnMusica(){
		return "Musique";
	}
	/// <summary>
	/// Cte.GAME_WEB_URL is appended unchanged after the translated sentence.
	/// </summary>
	public override string getShareText(){
		return "Je joue au Baby Paint sur mon appareil!!! " + Cte.GAME_WEB_URL;
	}
	public override string getOpcionesTitle(){
		return "Options";
	}

	/// <summary>
	/// Same keys as the base method; an unknown pack key yields an empty string.
	/// </summary>
	public override string getTituloPack(string packName){
		switch(packName){
		case "pack.varios":
			return "Plusieurs";
		case "pack.selva":
			return "Jungle";
		case "pack.granja":
			return "Ferme";
		case "pack.transportes":
			return "Transports";
		case "pack.deportes":
			return "Sports";
		case "pack.monumentos":
			return "Monuments";
		default:
			return string.Empty;
		}
	}
}
