using UnityEngine;
using UnityEngine.UI;

public class Main_Menu_Controller : MonoBehaviour {
	/// <summary>
	/// focusStatus is ignored, so an interstitial is requested both on gaining and on losing focus.
	/// </summary>
	void OnApplicationFocus(bool focusStatus){
		AdMediator.showInterstitial ();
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
