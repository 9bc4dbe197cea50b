/*
 * Base set of localized texts with English defaults; each language subclass overrides the getters
 * it translates. Instance() reads Application.systemLanguage on every call, stores its name in a
 * static field and returns a new object for Spanish, French or Portuguese, or English for any
 * other language.
 */
using UnityEngine;

/**
 * Clase para gestión de textos localizados
 **/
public class I18nStrings
{
	/// <summary>
	/// Static, so getLanguage on any instance reports the most recent Instance() call; it is null
	/// before the first.
	/// </summary>
	private static string language = null;
	
	public static I18nStrings Instance(){
		language = Application.systemLanguage.ToString();
		switch(language){
			case "Spanish":
				return new SpanishStrings();
			case "French":
				return new FrenchStrings();
			case "Portuguese":
				return new PortugueseStrings();
			default:
				// Stored as English so getLanguageShort gives "en" for every unsupported system
				// language.
				language = "English";
				return new EnglishStrings();
		}
	}

	public string getLanguage(){
		return language;
	}

	public virtual string getAppName(){
		return "Baby Paint";
	}
	public virtual string getBackAgain(){
		return "Press again to return to menu";
	}
	public virtual string getNewsTitle(){
		return "News";
	}
	public virtual string getBtnMoreApps(){
		return "More from Cylavel Dev";
	}
	public virtual string getBtnEliminarAnuncios(){
		return "Remove Ads";
	}
	public virtual string getBtnRestaurarCompras(){
		return "Restore purchases";
	}
	public virtual string getBtnMusica(){
		return "Music";
	}
	public virtual string getShareText(){
		return "I'm playing Baby Paint on my device!!! " + Cte.GAME_WEB_URL;
	}
	public virtual string getOpcionesTitle(){
		return "Options";
	}

	public virtual string getTituloPack(string packName){
		switch(packName){
			case "pack.varios":
				return "Several";
			case "pack.selva":
				return "Jungle";
			case "pack.granja":
				return "Farm";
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

	/// <summary>
	/// Maps the stored language name to a two-letter code, with "en" as the fallback.
	/// </summary>
	public string getLanguageShort(){
		switch(getLanguage()){
			case "Spanish":
				return "es";
			case "French":
				return "fr";
			case "Portuguese":
				return "pt";
			case "Chinese":
				return "zh";
			default:
				return "en";
		}
	}
}
