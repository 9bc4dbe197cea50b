/*
 * A palette toggle that acts as a color swatch whose color is stored in its Background image. When
 * switched on, it reports itself to the scene's PaintManagerScript as the selected color.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleColorScript : MonoBehaviour {
	private PaintManagerScript paintManager;
	private UnityEngine.UI.Toggle toggle;

	// Use this for initialization
	void Start () {
		toggle = GetComponent<UnityEngine.UI.Toggle>();
		paintManager = GameObject.FindObjectOfType<PaintManagerScript>();
	}
	 

	public void OnValueChanged(){
		// toggle stays null until Start runs, so value changes raised before then are ignored.
		if (toggle != null && toggle.isOn) {
			paintManager.SeleccionarColor(this);
		}
	}

	public Color GetColor(){
		return transform.FindChild("Background").GetComponent<Image>().color;
	}

	public void SetColor(Color color){
		transform.FindChild("Background").GetComponent<Image>().color = color;
	}

	public bool isOn(){
		return GetComponent<UnityEngine.UI.Toggle> ().isOn;
	}
}
