// Stand-in for the Unity engine (UnityEngine): textures with real 8-bit pixels (origin bottom-left),
// sprites over them, and Resources loaded from the Resources folder copied beside the program.
// PNG encoding and decoding are handed to the BigGustave package.
using System;
using System.IO;
using System.Linq;
using BigGustave;

namespace UnityEngine {
	public enum TextureFormat { RGB24, RGBA32 }

	public class Texture2D : Object {
		internal Color32[] pixeles;
		private readonly TextureFormat formato;
		public int width { get; private set; }
		public int height { get; private set; }

		public Texture2D(int width, int height, TextureFormat format, bool mipmap) {
			this.width = width;
			this.height = height;
			formato = format;
			pixeles = new Color32[width * height];
		}

		// RGB24 keeps no alpha
		internal Color32 Guardado(Color c) {
			Color32 p = c;
			if (formato == TextureFormat.RGB24) p.a = 255;
			return p;
		}

		public Color[] GetPixels() { return pixeles.Select(p => (Color)p).ToArray(); }

		public void SetPixels(Color[] colors) {
			for (int i = 0; i < pixeles.Length; i++) pixeles[i] = Guardado(colors[i]);
		}

		public Color GetPixel(int x, int y) {
			return pixeles[y * width + x];
		}

		public void SetPixel(int x, int y, Color color) {
			if (x >= 0 && y >= 0 && x < width && y < height) pixeles[y * width + x] = Guardado(color);
		}

		public void Apply() { }

		// Always with an alpha channel: BigGustave writes fewer colours as a palette that it then
		// fails to read back at some widths
		public byte[] EncodeToPNG() {
			PngBuilder png = PngBuilder.Create(width, height, true);
			for (int y = 0; y < height; y++) {
				for (int x = 0; x < width; x++) {
					Color32 p = pixeles[(height - 1 - y) * width + x];
					png.SetPixel(new Pixel(p.r, p.g, p.b, formato == TextureFormat.RGB24 ? (byte)255 : p.a, false), x, y);
				}
			}
			return png.Save();
		}

		// Takes the PNG's own size
		public bool LoadImage(byte[] data) {
			Png png = Png.Open(data);
			width = png.Width;
			height = png.Height;
			pixeles = new Color32[width * height];
			for (int y = 0; y < height; y++) {
				for (int x = 0; x < width; x++) {
					Pixel p = png.GetPixel(x, height - 1 - y);
					pixeles[y * width + x] = Guardado(new Color32(p.R, p.G, p.B, p.A));
				}
			}
			return true;
		}
	}

	public class Sprite : Object {
		public Texture2D texture { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) {
			if (rect.x < 0 || rect.y < 0 || rect.x + rect.width > texture.width || rect.y + rect.height > texture.height) {
				throw new ArgumentException("Could not create sprite: the rect leaves the texture");
			}
			return new Sprite { texture = texture, name = "" };
		}
	}

	public static class Resources {
		// Resources/<path>.png, named after the file; null when there is none
		public static T Load<T>(string path) where T : Object {
			string fichero = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
			if (!File.Exists(fichero)) return null;
			Texture2D t = new Texture2D(1, 1, TextureFormat.RGBA32, false);
			t.LoadImage(File.ReadAllBytes(fichero));
			Sprite s = Sprite.Create(t, new Rect(0, 0, t.width, t.height), new Vector2(0.5f, 0.5f));
			s.name = Path.GetFileName(path);
			return s as T;
		}
	}
}
