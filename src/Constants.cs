/*
 * Static strings holding ad app and zone ids and game object tag names, read without an instance.
 */
using UnityEngine;

public class Constants : MonoBehaviour
{
	//Vungle Id's
	public static string AppID = "YOUR_VUNGLE_APP_ID";
	public static string InterstitialZoneID = "YOUR_INTERSTITIAL_ZONE_ID";
	public static string CurrencyZoneID     = "YOUR_CURRENCY_ZONE_ID";
	public static string BannerZoneID       = "YOUR_BANNER_ZONE_ID";

	//Others

	public static string GameControllerTag = "GameController";
	/// <summary>
	/// These are static fields rather than const, so any code can reassign them at runtime.
	/// </summary>
	public static string AsteroidConfigureTag = "Asteroid Configure";
	public static string AsteroidRequestTag = "Asteroid Request";
	public static string AsteroidPlayTag = "Asteroid Play";
	public static string RocketTag = "Rocket";
}
