// Stand-in for the ProtoTurtle.BitmapDrawing library: circles, round lines and flood fill drawn
// into a Texture2D's own pixels, in its coordinates (origin bottom-left), clipped at the edges.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ProtoTurtle.BitmapDrawing {
	public class Vector2i {
		public int x, y;

		public Vector2i(int x, int y) {
			this.x = x;
			this.y = y;
		}
	}

	public static class TextureExtension {
		// Every pixel within r of (x, y)
		public static void DrawFilledCircle(this Texture2D texture, int x, int y, int r, Color color) {
			for (int dy = -r; dy <= r; dy++) {
				for (int dx = -r; dx <= r; dx++) {
					if (dx * dx + dy * dy <= r * r) texture.SetPixel(x + dx, y + dy, color);
				}
			}
		}

		// Circles of radius r at every pixel step along the segment, so the line has no gaps
		public static void LineCircled(this Texture2D texture, int x0, int y0, int x1, int y1, Color color, int r) {
			int pasos = Math.Max(Math.Abs(x1 - x0), Math.Abs(y1 - y0));
			for (int i = 0; i <= pasos; i++) {
				float f = pasos == 0 ? 0 : (float)i / pasos;
				texture.DrawFilledCircle((int)Math.Round(x0 + (x1 - x0) * f), (int)Math.Round(y0 + (y1 - y0) * f), r, color);
			}
		}

		/// <summary>
		/// Fills the 4-connected area of the touched pixel's colour; false, with nothing changed,
		/// when that pixel already has the colour (as the texture stores it) or lies outside.
		/// </summary>
		public static bool FloodFillArea(Texture2D texture, int x, int y, Color color) {
			if (x < 0 || y < 0 || x >= texture.width || y >= texture.height) return false;
			Color32[] p = texture.pixeles;
			Color32 viejo = p[y * texture.width + x], nuevo = texture.Guardado(color);
			if (Igual(viejo, nuevo)) return false;
			var pendientes = new Stack<(int, int)>();
			pendientes.Push((x, y));
			while (pendientes.Count > 0) {
				var (px, py) = pendientes.Pop();
				if (px < 0 || py < 0 || px >= texture.width || py >= texture.height || !Igual(p[py * texture.width + px], viejo)) continue;
				p[py * texture.width + px] = nuevo;
				pendientes.Push((px + 1, py));
				pendientes.Push((px - 1, py));
				pendientes.Push((px, py + 1));
				pendientes.Push((px, py - 1));
			}
			return true;
		}

		private static bool Igual(Color32 a, Color32 b) {
			return a.r == b.r && a.g == b.g && a.b == b.b && a.a == b.a;
		}
	}
}
