/*
 * Game-wide switches and store values on a scene component, reached through the static Instance.
 * Awake keeps the first instance across scene loads and destroys later copies. Values set on those
 * copies are never used, and Instance is null until the first Awake.
 */
using UnityEngine;

public class BlytheSettings : MonoBehaviour {
	public static BlytheSettings Instance;
	public bool IS_IAP_ON = true;
	public bool IS_ADS_ON = true;
	public string IAP_UNLOCK_ALL = "blythe_unlock_full_game";
	public string IAP_UNLOCK_PRICE = "$3.99";
	
	
	public string MORE_GAMES_LINK_IOS = "https://apps.example/ios/more-games";
	public string MORE_GAMES_LINK_ANDROID = "https://apps.example/android/more-games";

	public string FB_LINK = "https://social.example/game-page";

	public string DEMO_BUTTON_IOS = "https://apps.example/ios/more-games";
	public string DEMO_BUTTON_ANDROID = "https://apps.example/android/more-games";

	void Awake () {
		if (!Instance) Instance = this;
		else Destroy(gameObject);
		DontDestroyOnLoad(gameObject);
	}
}
