using System;

namespace Model {
	/// <summary>
	/// Lienzo de un pack: nombre del fichero en Resources/Sprites/lienzos, sin subcarpeta
	/// </summary>
	[Serializable]
	public class LienzoDto {
		public LienzoDto(string ppath) {
			path = ppath;
		}

		public String path;
	}
}
