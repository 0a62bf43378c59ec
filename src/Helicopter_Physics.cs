/*
 * Moves the object it sits on each physics step from two touch axes read from Touchcontrols on
 * mwogController and from height, which Controls sets. Each input drives a speed that Lerp eases
 * toward a target and that is then applied as a local Translate or Rotate. With physicsEnables
 * false, set through functionBrakes, nothing moves and only upDown decays. The speed fields are
 * public so Retry can zero them on respawn.
 */
using UnityEngine;

public class Helicopter_Physics : MonoBehaviour {
	
	public float 		horizontals;
	public float 		vertical;
	
	public float 		up;
	public float 		down;
	
	public float 		upDown;
	public float 		forward;
	public float 		leftRight;
	public float 		bending;
	public float 		sides;
	
	public float		height;
	public GameObject	mwogController;
	
	
	public bool 		tStart;
	
	public bool			physicsEnables = true;
	
	// Use this for initialization
	void Awake()
	{
		// Runs on every scene load, so earnings and time restart at 0 and one local retry is
		// granted, which Retry spends.
		PlayerPrefs.SetInt("Earning",0);
		PlayerPrefs.SetInt("Time",0);
		PlayerPrefs.SetInt("LocalRetry",1);
	}
	void Start () {
	
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		
		horizontals 	=	mwogController.GetComponent<Touchcontrols>().Horizontal();
		vertical 		=	mwogController.GetComponent<Touchcontrols>().Vertical();
	if (physicsEnables)
	{	
		
			if ( vertical > 0f)
			{
			// Lerp eases by a small fraction per step: from 0 toward 2 with a 0.02 s fixed step, t
			// is 0.002 and forward grows to 0.004 units per step.
			forward = Mathf.Lerp ( forward, 2  , 0.1f * Time.deltaTime );
			
			transform.Translate(0f,0f, forward);
			
			}
				
			
			if ( vertical < 0f)
			{
			forward = Mathf.Lerp ( forward, -2  , 0.1f * Time.deltaTime );
			
			transform.Translate( 0f, 0f , forward );
			
			
			}
			
			if (vertical == 0f)
			{
				forward = Mathf.Lerp ( forward, 0f, 0.2f * Time.deltaTime );
				transform.Translate(0f , 0f,  forward);				
			}
		
		
		if ( horizontals > 0f)
		{
			tStart = true;
			leftRight = Mathf.Lerp ( leftRight , 0.6f  , 0.5f *  Time.deltaTime);
			sides	  = Mathf.Lerp (	sides	, 0.6f 	 , 0.05f *  Time.deltaTime);
			
			
			transform.Rotate(0 , leftRight , 0);
			transform.Translate(sides,0,0);

		}
			
		
		if (horizontals < 0f)
		{
			
			leftRight = Mathf.Lerp (leftRight , -0.6f, 0.5f * Time.deltaTime);
			sides	  = Mathf.Lerp (	sides	,-0.6f , 0.05f * Time.deltaTime);
			
			transform.Rotate(0 , leftRight , 0);
			transform.Translate(sides,0,0);
			
		}	
		
		
		if(horizontals == 0f)
		{
			leftRight = Mathf.Lerp ( leftRight , 0f  , 0.9f * Time.deltaTime);
			sides	  = Mathf.Lerp (	sides	, 0f 	 , 0.9f * Time.deltaTime);
			
			
			transform.Rotate(0 , leftRight , 0);
			transform.Translate(sides,0,0);

		}
		
		if ( height > 0f)
			{
			upDown = Mathf.Lerp ( upDown, 0.5f  , 0.09f * Time.deltaTime );
				// Climbing makes the rigidbody kinematic, so physics forces such as gravity no
				// longer move it.
				rigidbody.isKinematic = true;
			
			}
			else if ( height < 0f)
			{
			upDown = Mathf.Lerp ( upDown, -0.5f  , 0.09f * Time.deltaTime );
			
			}
			else
			{
				upDown = Mathf.Lerp ( upDown, 0f, 0.9f * Time.deltaTime );		
			
			}
			transform.Translate(0,upDown,0);
		
	}
		else
		{
			
			// With physics off, forward, leftRight and sides keep their values, so motion resumes
			// from those speeds once functionBrakes(true) is called.
			upDown = Mathf.Lerp ( upDown, 0f, 1f * Time.deltaTime );
			
			
		}
	}
	// Function that prevents helicopter from sliding
	public void functionBrakes( bool factor)
	{
		physicsEnables = factor;
		
		
		
	}
}
