using System;
using System.Collections.Generic;

namespace Model {
	/// <summary>
	/// Pack de dibujos: su clave de texto (I18nStrings.getTituloPack) y sus lienzos
	/// </summary>
	[Serializable]
	public class PackDto {
		public PackDto(string pname, params string[] plienzos) {
			name = pname;
			lienzos = new List<LienzoDto>();
			foreach (string lienzo in plienzos) {
				lienzos.Add(new LienzoDto(lienzo));
			}
		}

		public String name;
		public List<LienzoDto> lienzos;
	}
}
