/*
 * Counts down whole seconds toward a goal time and shows them on a text mesh; at zero it saves a
 * time-up result and loads the game over scene, while callers can push the goal later.
 */
using UnityEngine;

public class timer : MonoBehaviour {
	int goalTime;
	int guiTime;
	public int totalTime;
	string textTime;
	public bool status = true;
	public TextMesh timetext;
	public int tempTime;
	public int seconds = 90000;
	public bool tUpdated;
	int minutes = 90000;

	// Use this for initialization
	void Start () {
		goalTime = ( int ) Time.time + totalTime;	
	}

	// Update is called once per frame
	void Update () {
		if (status) {
			// For example, with totalTime 60 started at 10 seconds, at 25.7 seconds this gives 70
			// - 25 = 45.
			guiTime = goalTime - ( int ) Time.time;
			tUpdated = false;
			seconds = guiTime;
			if (seconds == 0) {
				PlayerPrefs.SetInt ("Time", seconds);
				PlayerPrefs.SetString ("GameOver", "TimeUp");
				Application.LoadLevel ("Game Over");
			}
		}
		timetext.text =seconds.ToString();
	}
	public void IncreaseTime() {
		goalTime += 120;
	}
	public void IncreaseTime2(int tm) {
		goalTime += tm;
	}
	public void UpdateTime() {
		goalTime = totalTime;
	}
}
