using UnityEngine;
using AddsHandlerReference;

//script on splash scene
public class Splash_Loader : MonoBehaviour {
	// Use this for initialization
	void Awake () {

		AddsHandler.SetSplashPreferences ();
		AddsHandler.ScreenNeverSleep ();
		AddsHandler.ChacheChartBoost ();
	}
  public void load_game()
    {
        // The name must match a scene listed in the build settings.
        Application.LoadLevel("Main Menu");

        }
}
