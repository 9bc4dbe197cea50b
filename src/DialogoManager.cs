/*
 * Builds one dialog overlay from a prefab at Start, stretched over the object named "Canvas", and
 * shows either a two-button choice or an info message, both found by child name. Showing slides a
 * panel to its local origin with LeanTween over one second, hiding slides it to y -600 and
 * deactivates it when that tween ends. A choice reaches the caller through SendMessage with a
 * method name. Start must run before any show or hide call, since they all read dialogo.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogoManager : MonoBehaviour {

	public GameObject dialogoMovilPrefab;
	private GameObject dialogo;
	/// <summary>
	/// Set only once the info panel has finished sliding in, so a release during the slide does not
	/// close it.
	/// </summary>
	private bool hideOnClick;

	void Start () {
		//instanciamos un panel con el btoón movil
		dialogo = Instantiate(dialogoMovilPrefab) as GameObject;
		RectTransform rt = dialogo.GetComponent<RectTransform>();
		rt.SetParent(GameObject.Find("Canvas").transform);

		rt.localScale = new Vector3(1f, 1f, 1f);
		// Zero offsets make the panel cover exactly its anchor area inside the canvas.
		rt.offsetMin = new Vector2( 0f, 0f);
		rt.offsetMax = new Vector2( 0f, 0f);
		rt.localPosition = new Vector3(rt.localPosition.x, rt.localPosition.y, -1f);
	}

	void Update () {
		// GetMouseButtonUp is true only on the frame the button is released, so one release starts
		// one hide.
		if(hideOnClick && Input.GetMouseButtonUp(0) ){
			HideInfoPanel();
		}
	}

	public void ShowTwoButtonPanel(string texto, GameObject goReiniciar, string onReiniciarClick, GameObject goSiguiente, string onSiguienteClick){
		GameObject dialogoTwoButton = dialogo.transform.Find("dialogo_two_button").gameObject;
		Transform twoButtonTransform = dialogoTwoButton.transform.Find("two_button");
		dialogo.SetActive(true);
		dialogoTwoButton.SetActive(true);

		twoButtonTransform.Find("text").GetComponent<Text>().text = texto;
		// Listeners are attached only when the slide-in ends, and the handlers capture this call's
		// target objects and method names.
		LeanTween.moveLocal(dialogoTwoButton, Vector3.zero, 1).setOnComplete( delegate() {
			Button btnReiniciar = twoButtonTransform.Find("btn_reiniciar").GetComponent<Button>();
			Button btnSiguiente = twoButtonTransform.Find("btn_siguiente").GetComponent<Button>();
			// Both buttons' listeners are cleared before adding and on each click, otherwise a
			// panel closed through cerrar() would keep its listener and run the handler twice.
			btnReiniciar.onClick.RemoveAllListeners();
			btnSiguiente.onClick.RemoveAllListeners();
			btnReiniciar.onClick.AddListener( () => {
				//quitamos el listener para que no se ejecute dos veces la segunda vez que se muestra el panel
				btnReiniciar.onClick.RemoveAllListeners();
				btnSiguiente.onClick.RemoveAllListeners();
				HideTwoButtonPanel();
				// Sent right after the hide tween starts, so the target runs while the panel is
				// still sliding out.
				goReiniciar.SendMessage(onReiniciarClick);
			});
			btnSiguiente.onClick.AddListener( () => {
				btnReiniciar.onClick.RemoveAllListeners();
				btnSiguiente.onClick.RemoveAllListeners();
				HideTwoButtonPanel();
				goSiguiente.SendMessage(onSiguienteClick);
			});
		});
	}

	public void HideTwoButtonPanel(){
		Debug.Log("HideTwoButtonPanel");
		GameObject dialogoTwoButton = dialogo.transform.Find("dialogo_two_button").gameObject;
		// The panel stays active and visible until the one-second slide to y -600 completes.
		LeanTween.moveLocal(dialogoTwoButton, new Vector3(0, -600, 0), 1).setOnComplete( delegate() {
			dialogo.SetActive(false);
			dialogoTwoButton.SetActive(false);
		});
	}
	public void cerrar(){
		HideTwoButtonPanel();
	}

	public void ShowInfoPanel(string texto){
		GameObject dialogoInfo = dialogo.transform.Find("dialogo_info").gameObject;
		dialogo.SetActive(true);
		dialogoInfo.SetActive(true);

		dialogoInfo.transform.Find("info/text").GetComponent<Text>().text = texto;
		LeanTween.moveLocal(dialogoInfo, Vector3.zero, 1).setOnComplete( delegate() {
			hideOnClick = true;
		});
	}
	public void HideInfoPanel(){
		GameObject dialogoInfo = dialogo.transform.Find("dialogo_info").gameObject;
		// Cleared at once so further releases during the slide-out start no second hide.
		hideOnClick = false;
		LeanTween.moveLocal(dialogoInfo, new Vector3(0, -600, 0), 1).setOnComplete( delegate() {
			dialogo.SetActive(false);
			dialogoInfo.SetActive(false);
		});
	}
}
