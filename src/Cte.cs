/// <summary>
/// Constantes del juego
/// </summary>
public static class Cte {
	public const bool GA_ENABLED = true;

	// Pagina web del juego y su pagina en la tienda
	public const string GAME_WEB_URL = "https://www.example.com/juego";
	public const string GAME_MARKET_URL = "market://details?id=com.example.juego";

	// Diagonal en pulgadas a partir de la cual el dispositivo es una tablet
	public const float TABLET_INCH = 7f;

	// Resolucion de referencia para tablet y movil
	public const float TABLET_WIDTH = 1536;
	public const float TABLET_HEIGHT = 2048;
	public const float PHONE_WIDTH = 1080;
	public const float PHONE_HEIGHT = 1920;
}
