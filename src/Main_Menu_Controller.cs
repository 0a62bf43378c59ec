using UnityEngine;
using UnityEngine.UI;

public class Main_Menu_Controller : MonoBehaviour {
	bool interstitialShown;
	/// <summary>
	/// An interstitial is requested on gaining focus, except when the focus comes back from the one it opened.
	/// </summary>
	void OnApplicationFocus(bool focusStatus){
		if (focusStatus) {
			if (!interstitialShown)
				AdMediator.showInterstitial ();
			interstitialShown = !interstitialShown;
		}
	}
	void Awake(){

		// Ads are requested again every time this menu scene loads.
		AddsHandlerReference.AddsHandler.ShowBannerAdd ();

		AddsHandlerReference.AddsHandler.ShowUnityAddVideo ();

		AddsHandlerReference.AddsHandler.ChacheChartBoost ();

	}

	//Level Selection
	public void SelectLevel(){
		AdMediator.showInterstitial ();
		Application.LoadLevel ("Level Selection");
	}

	public void MoreGames(){
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Developer");
	}
}
