/*
 * Forwards a click to the parent's Button by invoking its onClick listeners.
 */
using UnityEngine;
using UnityEngine.UI;

public class PackDibujoInnerScript : MonoBehaviour {	
	public void OnClick(){
		transform.parent.GetComponent<Button> ().onClick.Invoke ();
	}
}
