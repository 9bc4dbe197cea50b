/**
 * Clase de textos en portugués
 **/
public class PortugueseStrings : I18nStrings
{
	/// <summary>
	/// Overrides only the texts that change; the other getters fall back to the English base
	/// versions.
	/// </summary>
	public override string getBackAgain(){
		return "Pressione novamente para retornar ao menu";
	}
	public override string getNewsTitle(){
		return "Novo";
	}
	public override string getBtnMoreApps(){
		return "Mais de Cylavel Dev";
	}
	public override string getBtnEliminarAnuncios(){
		return "Remover propagandas";
	}
	public override string getBtnRestaurarCompras(){
		return "Restaurar compras";
	}
	public override string getBtnMusica(){
		return "Música";
	}
	/// <summary>
	/// Ends with Cte.GAME_WEB_URL, as in the other languages.
	/// </summary>
	public override string getShareText(){
		return "Eu estou jogando no meu dispositivo!!! " + Cte.GAME_WEB_URL;
	}
	public override string getOpcionesTitle(){
		return "Opções";
	}

	/// <summary>
	/// Keys are the same as in I18nStrings.getTituloPack; any other key returns an empty string.
	/// </summary>
	public override string getTituloPack(string packName){
		switch(packName){
		case "pack.varios":
			return "De várias";
		case "pack.selva":
			return "Selva";
		case "pack.granja":
			return "Fazenda";
		case "pack.transportes":
			return "Transportes";
		case "pack.deportes":
			return "Esportes";
		case "pack.monumentos":
			return "Monumentos";
		default:
			return string.Empty;
		}
	}

}
