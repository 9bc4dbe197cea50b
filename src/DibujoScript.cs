/*
 * Lets the user paint on the texture of a UI Image. A press either flood-fills or stamps a filled
 * circle, a drag joins the last point to the new one with a thick line, and a release saves.
 * Screen points are mapped to texture pixels, allowing for the empty bands left when
 * preserveAspect is on. Saving writes the texture as a PNG under persistentDataPath named after
 * the sprite and can push a copy onto a six-deep undo stack whose top mirrors the current picture.
 * EstablecerDibujo must be called before any input, since it sets textura.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using ProtoTurtle.BitmapDrawing;

using System;
using System.IO;

public class DibujoScript : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    private PaintManagerScript paintManager;
    private Image imagen;
    private Texture2D textura;
    /// <summary>
    /// Holds up to six RGB24 copies; Push returns the entry it drops when full, and that entry is
    /// then destroyed.
    /// </summary>
    private LimitedStack<Texture2D> texturasDeshacer = new LimitedStack<Texture2D>(6);
    
    private RectTransform rectTransform;
	/// <summary>
	/// Last drawn point of the current stroke, or null when no stroke is under way, including after
	/// a fill.
	/// </summary>
	private Vector2i initTouchCoords = null;
	/// <summary>
	/// Only the first pointer that presses is tracked; other fingers are ignored until that
	/// pointer's release clears this flag.
	/// </summary>
	private bool touched = false;
	private int pointerID; 
	
    void Start()
    {
        touched = false;
        paintManager = GameObject.FindObjectOfType<PaintManagerScript>();
        rectTransform = GetComponent<RectTransform>();
        imagen = GetComponent<Image>();
    }
    
    /// <summary>
    /// Paints directly on the gallery sprite's texture, then resets undo, which also saves the
    /// starting state as a PNG.
    /// </summary>
    public void EstablecerDibujo(GaleriaDibujoScript galeriaDibujo)
    {
        imagen.sprite = galeriaDibujo.GetSprite();
        textura = imagen.sprite.texture;
        ReiniciarDeshacer();
    }
        
    public void OnPointerDown(PointerEventData data)
    {
        if(!touched) {
			touched = true;
			pointerID = data.pointerId;
	
			// Cleared first so a fill press or a press outside the image leaves no stroke for
			// OnDrag to continue.
			initTouchCoords = null;
		 	Vector2i point = GetImageTouchCoords(data);
	        if (point != null)
	        {
				if(paintManager.GetPincelSeccionado() == BotonPincelScript.TipoPincel.Relleno) {
					Rellenar(point);
				}else {
					// The brush value is the radius: LapizFino draws radius 2, LapizGrueso radius
					// 7.
					textura.DrawFilledCircle(point.x, point.y, (int)paintManager.GetPincelSeccionado(), paintManager.GetColorSeccionado());
					textura.Apply();
					//for lineCircled
					initTouchCoords = point;
				}
	        }
        }
    }
    
    public void OnDrag (PointerEventData data)
    {
        // Each segment runs from the previous point to the new one, and the start then moves
        // forward, so consecutive segments join into one line.
        if(data.pointerId == pointerID && initTouchCoords != null && paintManager.GetPincelSeccionado() != BotonPincelScript.TipoPincel.Relleno){
			Vector2i point = GetImageTouchCoords(data);
	        // Points outside the image are skipped without ending the stroke, so the next point
	        // inside connects from the last one inside.
	        if (point != null)
	        {
				textura.LineCircled(initTouchCoords.x, initTouchCoords.y, point.x, point.y, paintManager.GetColorSeccionado(), (int)paintManager.GetPincelSeccionado());
				textura.Apply();
	
				initTouchCoords = point;
			}
		}
    }
    
    public void OnPointerUp(PointerEventData data)
    {
        if(data.pointerId == pointerID) {
			touched = false;
			// A stroke is saved once on release, not once per segment; fills are saved straight
			// away in Rellenar.
			if(initTouchCoords != null && paintManager.GetPincelSeccionado() != BotonPincelScript.TipoPincel.Relleno) {
				initTouchCoords = null;
				GuardarTextura(textura, imagen.sprite.name, true);
			}
		}
    }
    
    private void Rellenar(Vector2i point)
    {   	
        // Applies and saves only when FloodFillArea returns true.
        if (TextureExtension.FloodFillArea(textura, point.x, point.y, paintManager.GetColorSeccionado()))
        {
			textura.Apply();
			GuardarTextura(textura, imagen.sprite.name, true);
        }
    }
    
    private Vector2i GetImageTouchCoords(PointerEventData data)
    {
        Vector2 pointerOffset;
        // The result lies in the rect's local space, with its origin at the pivot; the half-size
        // shift below turns it into bottom-left-based coordinates when the pivot is centred.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform, data.position, data.pressEventCamera, out pointerOffset);
        
        if (imagen.preserveAspect)
		{
        	return PreserveAspectEnabled(pointerOffset);
        }
        else 
		{
        	return PreserveAspectDisabled(pointerOffset);
        }
    }
    
	private Vector2i PreserveAspectEnabled(Vector2 pointerOffset)
	{
		
		float texturaAspect = (1f * textura.width) / (1f * textura.height);
		float transformAspect = (1f * rectTransform.rect.width) / (1f * rectTransform.rect.height);
		pointerOffset = new Vector2(pointerOffset.x + rectTransform.rect.width / 2, pointerOffset.y + rectTransform.rect.height / 2);
		
		//calculo basado en altura
		//el área es más pequeña, bordes nos comemos los lados q quedan
		if(transformAspect < texturaAspect){
			float newImageHeight = rectTransform.rect.width / texturaAspect;
			float imageEmptyHeight = (rectTransform.rect.height - newImageHeight) / 2f;
			
			pointerOffset.y = pointerOffset.y - imageEmptyHeight;
			// Presses inside the bands return null; x needs no check because the image spans the
			// full width.
			if(pointerOffset.y > 0 && pointerOffset.y < newImageHeight){
				int xRet = (int)(textura.width * pointerOffset.x / (rectTransform.rect.width));
				int yRet = (int)(textura.height * pointerOffset.y / (newImageHeight));
				return new Vector2i(xRet, yRet);
			}
		//calculo basado en ancho
		//el área es más grande, bordes delante y detrás, nos comemos lo de arriba y abajo
		}else {
			float newImageWidth = rectTransform.rect.height * texturaAspect;
			float imageEmptyWidth = (rectTransform.rect.width - newImageWidth) / 2f;
			
			pointerOffset.x = pointerOffset.x - imageEmptyWidth;
			if(pointerOffset.x > 0 && pointerOffset.x < newImageWidth){
				int xRet = (int)(textura.width * pointerOffset.x / (newImageWidth));
				int yRet = (int)(textura.height * pointerOffset.y / (rectTransform.rect.height));
				return new Vector2i(xRet, yRet);
			}
		}
		return null;
	}
	
	/// <summary>
	/// Never returns null: the image is stretched over the rect, so each axis scales on its own.
	/// </summary>
	private Vector2i PreserveAspectDisabled(Vector2 pointerOffset)
	{
		pointerOffset = new Vector2(pointerOffset.x + rectTransform.rect.width / 2, pointerOffset.y + rectTransform.rect.height / 2);
		int xRet = (int)(textura.width * pointerOffset.x / (rectTransform.rect.width));
		int yRet = (int)(textura.height * pointerOffset.y / (rectTransform.rect.height));
		return new Vector2i(xRet, yRet);
	}
	
	public void GuardarDeshacer(Texture2D tex)
	{
		// The copy is RGB24, so it holds no alpha channel.
		Texture2D texCopia = new Texture2D(tex.width, tex.height, TextureFormat.RGB24, false);
        texCopia.SetPixels(tex.GetPixels());
        Texture2D texDescartada = texturasDeshacer.Push(texCopia);
        if (texDescartada != null) Destroy(texDescartada);
	}
	
	public void ReiniciarDeshacer()
	{
		while (texturasDeshacer.Count > 0) Destroy(texturasDeshacer.Pop());
		texturasDeshacer = new LimitedStack<Texture2D>(6);
        GuardarTextura(textura, imagen.sprite.name, true);
	}
    
    public void RecuperarDeshacer()
    {
        // The top entry is the current state, so at least two are needed. Example: with A,B,C
        // stored, C is destroyed, B is copied into the texture and pushed back, leaving A,B; the
        // save passes false so B is not pushed twice.
        if(texturasDeshacer.Count > 1)
        {
			Destroy(texturasDeshacer.Pop());
			Texture2D texPop = texturasDeshacer.Pop();
	        textura.SetPixels(texPop.GetPixels());
	        textura.Apply();
	        texturasDeshacer.Push(texPop);
	        GuardarTextura(textura, imagen.sprite.name, false);
        }
    }
    
    public void GuardarTextura(Texture2D tex, String imageName, bool guardarDeshacer)
    {
        if(guardarDeshacer)
        {
            GuardarDeshacer(tex);
        }
        // Overwrites any earlier file with the same sprite name.
        File.WriteAllBytes(Application.persistentDataPath + "/" + imageName + ".png", tex.EncodeToPNG());
    }
    
    /// <summary>
    /// Acts only when a saved PNG exists and returns null otherwise. It deletes the file and
    /// rebuilds the picture as an RGB24 copy of the Resources sprite under Sprites/lienzos. The new
    /// sprite keeps the old name so later saves hit the same file, and the undo reset at the end
    /// writes a fresh PNG of the blank picture.
    /// </summary>
    public Sprite BorrarTextura()
    {
        String fichero = Application.persistentDataPath + "/" + imagen.sprite.name + ".png";
        if(File.Exists(fichero))
        {
            File.Delete(fichero);
            
            String nombreSprite = imagen.sprite.name;
            Sprite sprite = Resources.Load<Sprite>("Sprites/lienzos/" + nombreSprite);
            textura = new Texture2D(sprite.texture.width, sprite.texture.height, TextureFormat.RGB24, false);
            Color[] colores = sprite.texture.GetPixels();
            
            textura.SetPixels(colores);
            textura.Apply();
            imagen.sprite = Sprite.Create(textura, new Rect(0, 0, sprite.texture.width, sprite.texture.height), new Vector2(0.5f, 0.5f));
            imagen.sprite.name = nombreSprite;
            ReiniciarDeshacer();
            return imagen.sprite;
        }
        
        return null;
    }
}
