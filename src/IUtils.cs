/*
 * Static helpers for a Unity project: an in-place random shuffle that also backs the string
 * shuffle, colors built from 0–255 integer channels, a color comparison, and an Android
 * screen-size check. getWidth and getHeight choose Cte constants based on that check.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class IUtils {

	/// <summary>
	/// Fisher–Yates shuffle: each slot i swaps with a random slot from i to count-1, because the
	/// integer Random.Range excludes its upper bound. A null list is left as is.
	/// </summary>
	public static void Shuffle<T>(this IList<T> ts) {
		if (ts != null) {
			var count = ts.Count;
			var last = count - 1;
			for (var i = 0; i < last; ++i) {
				var r = Random.Range(i, count);
				var tmp = ts[i];
				ts[i] = ts[r];
				ts[r] = tmp;
			}
		}
	}

	/// <summary>
	/// Splits the text into one-character strings, shuffles them and joins them again, so the
	/// result holds the same characters in a new order.
	/// </summary>
	public static string shuffle(string inputString) {
		List<string> shuffledString = new List<string>();

		for (int i = 0; i < inputString.Length; i++) {
			shuffledString.Add("" + inputString[i]);
		}

		shuffledString.Shuffle();

		return string.Join("", shuffledString.ToArray());
	}

	/// <summary>
	/// Scales 0–255 channels to Unity's 0–1 range, for example 128 becomes about 0.502. Alpha is
	/// set to fully opaque.
	/// </summary>
	public static Color createColor(int r, int g, int b) {
		Color color = new Color();
		color.r = r / 255f;
		color.g = g / 255f;
		color.b = b / 255f;
		color.a = 1;

		return color;
	}

	public static Color createColor(int r, int g, int b, int transparency) {
		Color color = createColor (r, g, b);
		color.a = transparency / 255f;

		return color;
	}

	/// <summary>
	/// Each channel is scaled by 1000 and truncated, and alpha is ignored. For example, 0.5004 and
	/// 0.5009 both become 500 and count as equal.
	/// </summary>
	public static bool areColorEquals(Color color1, Color color2) {
		int r1 = (int) (color1.r * 1000);
		int g1 = (int) (color1.g * 1000);
		int b1 = (int) (color1.b * 1000);
		
		int r2 = (int) (color2.r * 1000);
		int g2 = (int) (color2.g * 1000);
		int b2 = (int) (color2.b * 1000);

		return r1 == r2 && g1 == g2 && b1 == b2;
	}
	
	public static bool isTablet() {
		AndroidJavaClass androidPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject dMetrics = new AndroidJavaObject("android.util.DisplayMetrics");
		
		AndroidJavaObject activity = androidPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		
		AndroidJavaObject manager = activity.Call<AndroidJavaObject>("getWindowManager");
		AndroidJavaObject display = manager.Call<AndroidJavaObject>("getDefaultDisplay");
		display.Call("getMetrics", dMetrics);
		
		int dens = dMetrics.Get<int> ("densityDpi");
		int height = dMetrics.Get<int>("heightPixels");
		int width = dMetrics.Get<int>("widthPixels");
		
		// The diagonal in inches is the pixel diagonal divided by dpi. For example, 1080x1920 at
		// 480 dpi gives 2.25 and 4 inches, so about 4.59.
		float widthInches = (float) width / dens;
		float heightInches = (float) height / dens;
		
		float inches = Mathf.Sqrt(Mathf.Pow(widthInches, 2) + Mathf.Pow(heightInches, 2));
		
		return inches > Cte.TABLET_INCH;
	}
	
	public static bool isLand() {
		return Screen.width > Screen.height;
	}
	
	/// <summary>
	/// This calls isTablet on every call, so the display is queried through JNI each time.
	/// </summary>
	public static float getWidth() {
		return isTablet() ? Cte.TABLET_WIDTH : Cte.PHONE_WIDTH;
	}
	
	public static float getHeight() {
		return isTablet() ? Cte.TABLET_HEIGHT : Cte.PHONE_HEIGHT;
	}
}
