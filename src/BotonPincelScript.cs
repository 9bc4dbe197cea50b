/*
 * Brush button that finds the scene's PaintManagerScript when it starts and, when clicked, hands
 * itself over so the manager can read its brush type.
 */
using UnityEngine;

public class BotonPincelScript : MonoBehaviour
{
	/// <summary>
	/// Each value is cast to int and used as the circle radius for drawing; Relleno (0) means flood
	/// fill instead.
	/// </summary>
	public enum TipoPincel{
		Relleno = 0,
		LapizFino = 2,
		LapizGrueso = 7
	}
    public TipoPincel tipoPincel;

    private PaintManagerScript paintManager;
    
    void Start()
    {
		paintManager = GameObject.FindObjectOfType<PaintManagerScript>();
    }
    
    public void SeleccionarPincel()
    {
		paintManager.SeleccionarPincelBoton(this);
    }    

    public TipoPincel GetTipoPincel()
    {
        return tipoPincel;
    }
}
