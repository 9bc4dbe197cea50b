using UnityEngine;

/// <summary>
/// Script que se adapta cuando cambia el tamaño de pantalla; ScreenSizeCanvasHandler le avisa
/// </summary>
public abstract class ScreenSizeListener : MonoBehaviour {
	public abstract void OnChangeScreenSize(float newWidth, float newHeight);
}
