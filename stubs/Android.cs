// Stand-in for the Unity engine's Android bridge (AndroidJavaClass, AndroidJavaObject): only the
// calls that read the display's metrics, answered from the screen's size and a density that the
// host sets. No Java runs.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class AndroidJavaObject {
		public static int densityDpi = 320;
		private readonly Dictionary<string, int> campos = new Dictionary<string, int>();

		public AndroidJavaObject(string className, params object[] args) { }

		public T Call<T>(string methodName, params object[] args) {
			return (T)(object)new AndroidJavaObject(methodName);
		}

		// getMetrics fills the DisplayMetrics handed in
		public void Call(string methodName, params object[] args) {
			AndroidJavaObject metricas = (AndroidJavaObject)args[0];
			metricas.campos["widthPixels"] = Screen.width;
			metricas.campos["heightPixels"] = Screen.height;
			metricas.campos["densityDpi"] = densityDpi;
			Console.WriteLine("[android] " + methodName + ": " + Screen.width + "x" + Screen.height + " at " + densityDpi + " dpi");
		}

		public T Get<T>(string fieldName) { return (T)(object)campos[fieldName]; }
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) { }

		public T GetStatic<T>(string fieldName) { return (T)(object)new AndroidJavaObject(fieldName); }
	}
}
