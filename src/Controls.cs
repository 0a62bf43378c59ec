/*
 * Turns touches on the on-screen up and down buttons into the altitude command of the
 * Helicopter_Physics on ParentHingeJoint. Every frame each touch is cast as a ray from this
 * object's camera. A touch that begins on the button named up or down sets height to 1 or -1 and
 * dims that button. A touch that ends or is cancelled on it, or moves onto the collider named
 * boundries, sets height to 0 and restores full opacity.
 */
using UnityEngine;

public class Controls : MonoBehaviour {

    public Ray ray;
    /// <summary>
    /// Filled by each Raycast and read only while handling the same touch.
    /// </summary>
    RaycastHit hit;
    
    public GameObject ParentHingeJoint;
    public GameObject up;
    public GameObject down;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	// Touches are handled in array order and each write to height replaces the last, so when
	// several touches hit buttons in one frame the last one processed decides the command.
	foreach(Touch touch in Input.touches)
		{
			
			// A touch that hits no collider changes nothing, so only a release still over a
			// button, or a move onto boundries, returns height to 0.
			ray = camera.ScreenPointToRay(touch.position);
			if(Physics.Raycast(ray, out hit))
				{
	//=========Up-Down============//
					if(touch.phase == TouchPhase.Began)
					{
						if(hit.collider.name == "up")
						{
							// Helicopter_Physics reads only the sign of height, so setting 1 here
							// or -1 below just picks a direction, and 0 means hold
							// altitude.
							ParentHingeJoint.GetComponent<Helicopter_Physics>().height =1f;
							// Only alpha changes: the colour is rebuilt from its own red, green
							// and blue, with alpha 0.3 marking the button as held.
							up.gameObject.GetComponent<SpriteRenderer>().color = new Color(up.gameObject.GetComponent<SpriteRenderer>().color.r,
																						 up.collider.gameObject.GetComponent<SpriteRenderer>().color.g,
																						 up.collider.gameObject.GetComponent<SpriteRenderer>().color.b,
																						 0.3f	);
						}
						if(hit.collider.name == "down")
						{
							ParentHingeJoint.GetComponent<Helicopter_Physics>().height = -1f;
							down.collider.gameObject.GetComponent<SpriteRenderer>().color = new Color(down.gameObject.GetComponent<SpriteRenderer>().color.r,
																									down.collider.gameObject.GetComponent<SpriteRenderer>().color.g,
																									down.collider.gameObject.GetComponent<SpriteRenderer>().color.b,
																									 0.3f	);
						}
					}
					if(touch.phase == TouchPhase.Moved)
					{
						// Sliding a finger onto this collider acts as releasing both buttons:
						// height goes to 0 and both return to alpha 1.
						if(hit.collider.name == "boundries")
						{
							ParentHingeJoint.GetComponent<Helicopter_Physics>().height = 0;
							up.gameObject.GetComponent<SpriteRenderer>().color = new Color(up.gameObject.GetComponent<SpriteRenderer>().color.r,
																						 up.collider.gameObject.GetComponent<SpriteRenderer>().color.g,
																						 up.collider.gameObject.GetComponent<SpriteRenderer>().color.b,
																						 1f	);
							ParentHingeJoint.GetComponent<Helicopter_Physics>().height = 0;
							down.collider.gameObject.GetComponent<SpriteRenderer>().color = new Color(down.gameObject.GetComponent<SpriteRenderer>().color.r,
																									down.collider.gameObject.GetComponent<SpriteRenderer>().color.g,
																									down.collider.gameObject.GetComponent<SpriteRenderer>().color.b,
																									 1f	);
							
						}
					}
					if(touch.phase == TouchPhase.Canceled || touch.phase == TouchPhase.Ended)
					{
						if(hit.collider.name == "up")
						{
							ParentHingeJoint.GetComponent<Helicopter_Physics>().height = 0;
							up.gameObject.GetComponent<SpriteRenderer>().color = new Color(up.gameObject.GetComponent<SpriteRenderer>().color.r,
																						 up.collider.gameObject.GetComponent<SpriteRenderer>().color.g,
																						 up.collider.gameObject.GetComponent<SpriteRenderer>().color.b,
																						 1f	);
						}
						if(hit.collider.name == "down")
						{
							ParentHingeJoint.GetComponent<Helicopter_Physics>().height = 0;
							down.collider.gameObject.GetComponent<SpriteRenderer>().color = new Color(down.gameObject.GetComponent<SpriteRenderer>().color.r,
																									down.collider.gameObject.GetComponent<SpriteRenderer>().color.g,
																									down.collider.gameObject.GetComponent<SpriteRenderer>().color.b,
																									 1f	);
						}
					}
				}
			
		}
	}
	/// <summary>
	/// Restores both buttons to alpha 1 but leaves height as it is; a caller that also wants the
	/// climb or descent stopped must clear height itself.
	/// </summary>
	public void altitudeReset()
	{
		up.gameObject.GetComponent<SpriteRenderer>().color = new Color(up.gameObject.GetComponent<SpriteRenderer>().color.r,
																	   up.collider.gameObject.GetComponent<SpriteRenderer>().color.g,
																	   up.collider.gameObject.GetComponent<SpriteRenderer>().color.b,
																	   1f	);
		down.collider.gameObject.GetComponent<SpriteRenderer>().color = new Color(down.gameObject.GetComponent<SpriteRenderer>().color.r,
																				down.collider.gameObject.GetComponent<SpriteRenderer>().color.g,
																				down.collider.gameObject.GetComponent<SpriteRenderer>().color.b,
																				1f	);
	}
}
