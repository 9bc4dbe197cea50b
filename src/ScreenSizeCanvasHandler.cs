using UnityEngine;

/// <summary>
/// Script del Canvas: guarda su anchura en pixeles de pantalla y, cuando cambia el tamaño de
/// pantalla (al girar), avisa a todos los ScreenSizeListener
/// </summary>
public class ScreenSizeCanvasHandler : MonoBehaviour {
	public static float currentWidth;
	private float currentHeight;

	// En Awake, para que los listeners puedan leer la anchura en su Start
	void Awake () {
		currentWidth = Screen.width;
		currentHeight = Screen.height;
	}

	void Update () {
		if (currentWidth != Screen.width || currentHeight != Screen.height) {
			currentWidth = Screen.width;
			currentHeight = Screen.height;
			foreach (ScreenSizeListener listener in GameObject.FindObjectsOfType<ScreenSizeListener>()) {
				listener.OnChangeScreenSize (Screen.width, Screen.height);
			}
		}
	}
}
