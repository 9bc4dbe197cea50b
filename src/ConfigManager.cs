using System.Collections.Generic;
using Model;

/// <summary>
/// Packs del juego y el pack seleccionado, que abre la pantalla de pintura
/// </summary>
public static class ConfigManager {
	public static List<PackDto> packs = new List<PackDto> {
		new PackDto("pack.varios", "casa", "arbol"),
		new PackDto("pack.selva", "leon", "mono", "elefante"),
		new PackDto("pack.granja", "vaca", "cerdo", "gallina"),
		new PackDto("pack.transportes", "coche", "avion"),
		new PackDto("pack.deportes", "balon", "bicicleta"),
		new PackDto("pack.monumentos", "torre", "puente")
	};

	public static PackDto packSeleccionado;
}
