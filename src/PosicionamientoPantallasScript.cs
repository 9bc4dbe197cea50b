/*
 * Holds only the inspector flag seOcultaALaIzquierda, with no logic of its own.
 */
using UnityEngine;

public class PosicionamientoPantallasScript : MonoBehaviour {

	public bool seOcultaALaIzquierda;

}
