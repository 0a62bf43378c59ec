/*
 * Each frame shows rescued over total on the TextMesh, for example "3/5". When they are equal, it
 * reveals the finish zone and turns the rescuer toward it. On "Level1" it plays the dialog
 * animation once.
 */
using UnityEngine;

public class RescueCount : MonoBehaviour {
	public int TotalRescueCount;
	public int ResuedPeople;
	public int count=0;
	public GameObject finishZone;
	public Rescuer_Look look;
	public Animation anim;

	void Update () {
		gameObject.GetComponent<TextMesh> ().text = ResuedPeople+ "/" + TotalRescueCount;
		if(ResuedPeople==TotalRescueCount){
			if(Application.loadedLevelName == "Level1" && count ==0){
		anim.Play("dialogsAnimation");
				count++;
			}
			finishZone.SetActive(true);
		 look.look = false;
		}
	}
}
