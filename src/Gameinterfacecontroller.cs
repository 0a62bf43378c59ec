/*
 * Runs the in-game interface: controls stay hidden until the follow script reports ready, then the
 * shared count field sequences a start-up flow. On "Level1", count 0 starts the first dialog, 1
 * the second, and 2 shows the power slider and hides the rings; other levels go straight to the
 * slider. Moving the slider to 1 hands over to the joypad. Pausing shows a dialog, pauses the
 * listed audio sources and freezes time, and resuming reverses this.
 */
using UnityEngine;
using System.Collections;

public class Gameinterfacecontroller : MonoBehaviour {
	public GameObject joypad;
	public GameObject pausepad;
	public GameObject pauseDialog;
	public GameObject pauseButton;
	public GameObject map;
	public timer time;
	public int count;
	public SmoothFollow jsScript;
	public bool pauseDialogs = false;
	public GameObject howTofly, legends, one,HeliPowerUpSlider, Skip;
	public GameObject[] rings;
	public  AudioSource[] clips;
	static bool addFlag = true;
	public int sk2=0;	
	GameObject pauseAdd;
	bool interstitialShown;

	// An interstitial is requested on gaining focus, except when the focus comes back from the one it opened.
	void OnApplicationFocus(bool focusStatus){
		if (focusStatus) {
			if (!interstitialShown)
				AdMediator.showInterstitial ();
			interstitialShown = !interstitialShown;
		}
	}

	void Awake(){
		disableGameControls ();
		// Rotor animations start at speed 0 so the blades stand still until Onpowerchanged sets a
		// speed.
		GameObject.FindGameObjectWithTag ("blades").GetComponent<Animation>()["topBlades"].speed = 0f;
		GameObject.FindGameObjectWithTag ("bblades").GetComponent<Animation>()["backBlades"].speed = 0f;
	}
// Update is called once per frame
void Update () {
			// While not ready or while paused, the else branch shows Skip once, guarded by sk2,
			// and keeps the controls disabled every frame.
			if (jsScript.ready && !pauseDialogs) {
			Skip.SetActive(false);
				if(Application.loadedLevelName == "Level1") {
						
						// Incrementing count past 2 makes this branch run once.
						if (count == 2) {
							enablePowerUpSlider ();
								for (int i = 0; i < rings.Length; i++) {
										rings [i].SetActive (false);
								}
								count++;
						} else {
								if (count == 0) {
										StartCoroutine ("htf");
								}
								if (count == 1) {
										StartCoroutine ("lngds");

								}
						}
				} else {
						// Other levels skip the dialogs, so count goes from 0 to 1 and the slider
						// is shown once.
						if (count == 0) {
								enablePowerUpSlider ();
								for (int i = 0; i < rings.Length; i++) {
										rings [i].SetActive (false);
								}
										count++;
						}
				}
			} else {
			if(sk2==0){
		Skip.SetActive(true);
				sk2++;
			}
				disableGameControls ();
		}
}
	/// <summary>
	/// Plays the first dialog for 8 seconds, hides it, moves count from 0 to 1 and chains to the
	/// second dialog.
	/// </summary>
	IEnumerator htf(){
		howTofly.GetComponent<Animation> ().CrossFade ("bigDialogAnimations");
		yield return new WaitForSeconds (8f);
		howTofly.SetActive (false);
		count++;
		StartCoroutine ("lngds");
		StopCoroutine ("htf");
	}

	IEnumerator lngds(){
		legends.GetComponent<Animation> ().CrossFade ("bigDialogAnimations");
		yield return new WaitForSeconds (8f);
		legends.SetActive (false);
		StartCoroutine ("delay");
		StopCoroutine ("lngds");


	}

	/// <summary>
	/// Waits one more second before count moves from 1 to 2. From ready to slider this takes 8 + 8
	/// + 1 = 17 seconds.
	/// </summary>
	IEnumerator delay(){
		yield return new WaitForSeconds(1f);
		count++;
		StopCoroutine ("delay");
	
	}

	public void skip(){
		jsScript.skiper = true;
	}


	public void enablePowerUpSlider(){
		HeliPowerUpSlider.SetActive (true);
	}

	public void disablePowerUpSlider(){
		HeliPowerUpSlider.SetActive (false);
	}


	public void enableGameControls(){
		joypad.gameObject.SetActive (true);
		pausepad.gameObject.SetActive (true);
		pauseButton.SetActive (true);
		time.status = true;
	}
	
	public void disableGameControls(){
		joypad.gameObject.SetActive (false);
		pausepad.gameObject.SetActive (false);
		time.status = false;
		pauseButton.SetActive (false);
	}

	/// <summary>
	/// Sets interstitialShown so the focus handler does not request a second interstitial when
	/// focus returns.
	/// </summary>
	public void enableGameDialog(){
		AdMediator.showInterstitial ();
		interstitialShown = true;
				if (addFlag) {					
						addFlag = false;
				} 						
		else {
			addFlag=true;
		}
		// The object loaded from Resources is created on the first pause, 1000 units below the
		// origin, and is reactivated on later pauses.
		if (pauseAdd != null) {
			pauseAdd.SetActive(true);
		}
		else {
			pauseAdd=(GameObject) Instantiate(Resources.Load("Game Camera"), new Vector3(0f, -1000f, 0f), Quaternion.identity);
		}
		pauseDialogs = true;
		joypad.gameObject.SetActive (false);
		pausepad.gameObject.SetActive (false);
		pauseDialog.SetActive (true);
		Skip.SetActive (false);
		pauseButton.SetActive (false);
		for(int i=0; i<clips.Length; i++){
			clips[i].Pause();
		}
		// A time scale of 0 also halts the WaitForSeconds waits in the dialog coroutines until
		// play resumes.
		Time.timeScale = 0f;	
	}

	public void disableGameDialog(){
		if (pauseAdd != null) {
						pauseAdd.SetActive (false);
				}
		pauseDialogs = false;
		joypad.SetActive (true);
		pausepad.SetActive (true);		
		pauseButton.SetActive (true);
		time.status = true;
		pauseDialog.SetActive (false);
		Skip.SetActive (false);
		for(int i=0; i<clips.Length; i++){
			clips[i].Play();
		}
		Time.timeScale = 1f;
	}

	public void loadMainMenu(){
		// Time scale persists across scene loads, so it is reset here, or the next scene would
		// start frozen.
		Time.timeScale = 1f;
		Application.LoadLevel ("Main Menu");
	}

	public void restartLevel(){
		Time.timeScale = 1f;
		Application.LoadLevel (Application.loadedLevelName);
	}

	public void Onpowerchanged(float value)
		{
		GameObject.FindGameObjectWithTag ("blades").GetComponent<Animation>()["topBlades"].speed = value;
		GameObject.FindGameObjectWithTag ("bblades").GetComponent<Animation>()["backBlades"].speed = value;	
		GameObject.FindGameObjectWithTag("Heli").GetComponent<AudioSource>().pitch = value;
			// Values below 1 only change blade speed and pitch, so at 0.5 the rotors spin at half
			// speed. The player gets control only at exactly 1.
			if(value==1) {disablePowerUpSlider(); enableGameControls(); };

		}

}
