/**
 * Clase de textos en español
 **/
public class SpanishStrings : I18nStrings
{
	/// <summary>
	/// Overrides only the translated texts; getAppName and the language helpers are inherited
	/// unchanged.
	/// </summary>
	public override string getBackAgain(){
		return "Pulsa de nuevo para volver al menú";
	}
	public override string getNewsTitle(){
		return "Novedades";
	}
	public override string getBtnMoreApps(){
		return "Más de Pampín Dev";
	}
	public override string getBtnEliminarAnuncios(){
		return "Eliminar anuncios";
	}
	public override string getBtnRestaurarCompras(){
		return "Restaurar compras";
	}
	public override string getBtnMusica(){
		return "Música";
	}
	/// <summary>
	/// Cte.GAME_WEB_URL is appended after the Spanish sentence.
	/// </summary>
	public override string getShareText(){
		return "Estoy jugando al Baby Paint en mi dispositivo!!! " + Cte.GAME_WEB_URL;
	}
	public override string getOpcionesTitle(){
		return "Opciones";
	}

	/// <summary>
	/// Uses the same keys as the base method and returns an empty string for any unknown pack key.
	/// </summary>
	public override string getTituloPack(string packName){
		switch(packName){
			case "pack.varios":
				return "Varios";
			case "pack.selva":
				return "Selva";
			case "pack.granja":
				return "Granja";
			case "pack.transportes":
				return "Transportes";
			case "pack.deportes":
				return "Deportes";
			case "pack.monumentos":
				return "Monumentos";
			default:
				return string.Empty;
		}
	}

}
