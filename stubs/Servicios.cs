// Stand-ins for the phone's services, none of them rebuilt: analytics (GoogleAnalyticsV3,
// EventHitBuilder), ads (AdmobManager), billing (BabyPaintStoreManager), the system's share sheet
// (NativeUtils). Each prints one plain line of what it was asked.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour {
	public void LogScreen(string title) {
		Console.WriteLine("[analytics] screen " + title);
	}

	public void LogEvent(EventHitBuilder builder) {
		Console.WriteLine("[analytics] event " + builder);
	}
}

public class EventHitBuilder {
	private string categoria, accion, etiqueta;

	public EventHitBuilder SetEventCategory(string eventCategory) { categoria = eventCategory; return this; }
	public EventHitBuilder SetEventAction(string eventAction) { accion = eventAction; return this; }
	public EventHitBuilder SetEventLabel(string eventLabel) { etiqueta = eventLabel; return this; }

	public override string ToString() { return categoria + " / " + accion + " / " + etiqueta; }
}

public static class AdmobManager {
	public static void HideBannerStatic() { Console.WriteLine("[ads] banner hidden"); }
	public static void ShowBannerStatic() { Console.WriteLine("[ads] banner shown"); }
}

/// <summary>
/// Billing: nothing is ever paid here. A balance is only what a test's own call has set.
/// </summary>
public class BabyPaintStoreManager : MonoBehaviour {
	private static readonly Dictionary<string, int> saldos = new Dictionary<string, int>();

	public static void SetItemBalance(string itemId, int balance) { saldos[itemId] = balance; }

	public int GetItemBalance(string itemId) { return saldos.TryGetValue(itemId, out int saldo) ? saldo : 0; }

	public void buyNoAds() { Console.WriteLine("[store] purchase of no_ads refused: nothing is paid"); }

	public void restaurarCompras() { Console.WriteLine("[store] restore purchases: nothing to restore"); }
}

public static class NativeUtils {
	public static void CompartirMensaje(string mensaje) { Console.WriteLine("[share] " + mensaje); }
}
