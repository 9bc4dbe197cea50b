/*
 * Gallery thumbnail that hands itself to PaintManagerScript when selected; its Image sprite is the
 * picture DibujoScript paints on.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class GaleriaDibujoScript : MonoBehaviour
{
    private PaintManagerScript paintManager;
    
    public String nombre {get; set;}
    public int indice {get; set;}

	void Start ()
	{
	    paintManager = GameObject.FindObjectOfType<PaintManagerScript>();
	}
	
    public void Seleccionar()
    {
        paintManager.SeleccionarDibujo(this);
    }
    
    public Sprite GetSprite()
    {
        return GetComponent<Image>().sprite;
    }
	
	public Sprite SetSprite(Sprite sprite)
    {
        // Returns the sprite just assigned, since a C# assignment yields its value.
        return GetComponent<Image>().sprite = sprite;
    }
}
