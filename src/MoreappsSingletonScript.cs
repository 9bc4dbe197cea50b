using UnityEngine;

/// <summary>
/// Acceso a la pantalla de mas aplicaciones
/// </summary>
public class MoreappsSingletonScript : MonoBehaviour {
	public static void loadMoreappsLevelStatic() {
		Application.LoadLevel ("moreapps");
	}
}
