/*
 * Handles the retry prompt. Awake pauses time, hides the pause button and finds the helicopter
 * objects by name, so they must exist and be active then. Clicking Yes shows a video ad, moves
 * ParentHingeJoint back to Respawning_Position with its speeds zeroed, spends a retry, resumes
 * time and hides the prompt. Clicking No resumes time and destroys the helicopter.
 */
using UnityEngine;
using AddsHandlerReference;

public class Retry : MonoBehaviour {
	
	private Ray ray;
	private RaycastHit hit;
	
	private GameObject parentHinge;
	private GameObject Junction;
	private GameObject helicopter; 
	private GameObject pauseButton; 
	
	
	public Vector3[] respawning_Positions;
	static public Vector3  Respawning_Position = new Vector3 (0f,14.6f,0f);
	
	private Helicopter_Physics physics;

	// Use this for initialization
	void Awake () {
		Time.timeScale = 0f;
		
		parentHinge = GameObject.Find("ParentHingeJoint");
		Junction 	= GameObject.Find("Junction");
		helicopter 	= GameObject.Find("Model_Helicopters_Transport_new");
		pauseButton	= GameObject.Find("Pause Button");
		pauseButton.SetActive(false);
		
		physics		= parentHinge.GetComponent<Helicopter_Physics>();
		
		
	}
	
	// Update is called once per frame
	void Update () {
	ray = transform.parent.camera.ScreenPointToRay( Input.mousePosition );
 	
 	if( Physics.Raycast( ray , out hit  ) )
 	{
 		
 		if(Input.GetMouseButtonDown(0))
 		{
 		if(hit.collider.gameObject.name == "Yes")
		{	
    		AdMediator.showVideo();
			parentHinge.transform.position = Respawning_Position;
			
			physics.forward = 0f;
			physics.leftRight = 0f;
			physics.sides = 0f;
			physics.upDown = 0f;
			
			// Both counters drop by one; if GlobalRetry was never stored it starts from 3, so the
			// first retry leaves 2.
			PlayerPrefs.SetInt("LocalRetry",PlayerPrefs.GetInt("LocalRetry",1)-1);
			PlayerPrefs.SetInt("GlobalRetry",PlayerPrefs.GetInt("GlobalRetry",3)-1);
			Time.timeScale =1f;
			pauseButton.SetActive(true);
			
			AddsHandlerReference.AddsHandler.SaveMeAdds();
			
			gameObject.SetActive(false);
			
		}
		
		if(hit.collider.gameObject.name == "No")
		{
			
			Time.timeScale = 1f;
			helicopter.GetComponent<HeliDest>().Destruction();
			
			
			gameObject.SetActive(false);
		}
 		
 		}
 		
 	}
	}
	
	
	public Vector3 distanceCalculator()
	{
	// Returns only the first configured position; an empty array throws IndexOutOfRangeException.
	return respawning_Positions[0];
	}
}
