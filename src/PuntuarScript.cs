/*
 * Rating prompt: Puntuar opens Cte.GAME_MARKET_URL and then fades out like Cerrar, lowering the
 * child CanvasGroup's alpha by twice the frame time each frame, about half a second, before
 * destroying the object.
 */
using UnityEngine;
using System.Collections;

public class PuntuarScript : MonoBehaviour
{
	public void Cerrar()
    {
        StartCoroutine(DoFadeOut());       
    }

	public void Puntuar()
	{
		//abrimos la página del market
		Application.OpenURL(Cte.GAME_MARKET_URL);
		Cerrar();
	}
		
    IEnumerator DoFadeOut()
    {
        CanvasGroup canvasGroup = gameObject.GetComponentInChildren<CanvasGroup>();
        while (canvasGroup.alpha > 0)
        {
            canvasGroup.alpha -= Time.deltaTime * 2;
            yield return null;
        }
        Destroy(this.gameObject);
        yield return null;
    }
}
