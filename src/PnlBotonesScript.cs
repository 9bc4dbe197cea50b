/*
 * Lays out the sliding brush menu for the current orientation, treating wider-than-tall as
 * landscape. Start applies it once, and each size change applies it again. It resizes the mask
 * panel, shrinks every tagged button icon, and stacks the bucket, thin pencil and thick pencil
 * buttons vertically.
 */
using UnityEngine;

public class PnlBotonesScript : ScreenSizeListener {

	// Use this for initialization
	void Start () {
		OnChangeScreenSize (Screen.width, Screen.height);
	}

	public override void OnChangeScreenSize(float newWidth, float newHeight){
		RectTransform btn = (RectTransform)transform.Find("btn_slide/pnl_mask");
		RectTransform btnCubo = (RectTransform)btn.Find("pnl_content/btn_cubo");
		RectTransform btnLapizFino = (RectTransform)btn.Find("pnl_content/btn_lapiz_fino");
		RectTransform btnLapizGrueso = (RectTransform)btn.Find("pnl_content/btn_lapiz_grueso");

		if (newWidth > newHeight) {
			// Centramos os iconos de cada boton
			GameObject[] interiorBotones = GameObject.FindGameObjectsWithTag("icono_boton");
			foreach (GameObject icono in interiorBotones){
				icono.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,0);
				icono.GetComponent<RectTransform>().sizeDelta = new Vector2(-32,-32);
			}

			// In landscape the mask is 110 by 298 and placed at y -298. The buttons step down by
			// 94 units each: -8, -102, -196.
			btn.anchoredPosition = new Vector2(btn.anchoredPosition.x, -298);
			btn.sizeDelta = new Vector2(110,298);			

			// Mostramos 3 lapices en vertical
			btnCubo.anchoredPosition = new Vector2(0, -8);
			btnCubo.sizeDelta = new Vector2(-16, btnCubo.sizeDelta.y);

			btnLapizFino.anchoredPosition = new Vector2(0, -102);
			btnLapizFino.sizeDelta = new Vector2(-16, btnLapizFino.sizeDelta.y);

			btnLapizGrueso.anchoredPosition = new Vector2(0, -196);
			btnLapizGrueso.sizeDelta = new Vector2(-16, btnLapizGrueso.sizeDelta.y);
		} else {
			// Centramos os iconos de cada boton
			GameObject[] interiorBotones = GameObject.FindGameObjectsWithTag("icono_boton");
			foreach (GameObject icono in interiorBotones){
				icono.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,0);
				icono.GetComponent<RectTransform>().sizeDelta = new Vector2(-48,-48);
			}

			// In portrait the mask is 160 by 420 and the buttons step down by 128 units: -16,
			// -144, -272. The negative width sizeDelta narrows each button against its anchors by
			// 32 here, versus 16 in landscape.
			btn.anchoredPosition = new Vector2(btn.anchoredPosition.x, -420);
			btn.sizeDelta = new Vector2(160,420);

			// Mostramos los 3 lapices en vertical, con mayor tamaño
			btnCubo.anchoredPosition = new Vector2(0, -16);
			btnCubo.sizeDelta = new Vector2(-32, btnCubo.sizeDelta.y);

			btnLapizFino.anchoredPosition = new Vector2(0, -144);
			btnLapizFino.sizeDelta = new Vector2(-32, btnLapizFino.sizeDelta.y);

			btnLapizGrueso.anchoredPosition = new Vector2(0, -272);
			btnLapizGrueso.sizeDelta = new Vector2(-32, btnLapizGrueso.sizeDelta.y);
		}
	}
}
