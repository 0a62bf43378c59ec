/*
 * Ends a helicopter run. Touching an "Environment" or "water" trigger spawns a retry camera if
 * both GlobalRetry (default 3) and LocalRetry (default 1) are above zero; otherwise it calls
 * Destruction. Destruction runs once: it blows the parts apart and plays the explosion. Then des
 * waits 1.5 seconds and loads "Game Over" with "Crash". Hitting the "Endzone" loads that scene at
 * once with "LevelComplete". Both paths save tm.seconds as "Time".
 */
using UnityEngine;
using System.Collections;

public class HeliDest : MonoBehaviour {

	public GameObject[] heliparts;
	
	public GameObject explosion;
	
	public AudioClip exp;
	
	public timer tm;
	
	bool retry;
	
	bool destroyed;

	public void OnTriggerEnter(Collider other)
	{
	
		if(other.gameObject.tag=="Environment" || other.gameObject.tag=="water")
		{

			if(PlayerPrefs.GetInt("GlobalRetry",3)>0 && PlayerPrefs.GetInt("LocalRetry",1)>0)
			{

			// The retry flag stops the retry camera from being spawned again on later trigger
			// contacts.
			if(!retry)
			{
				
				Instantiate(Resources.Load("Retry Camera"),new Vector3(0,-340,0),Quaternion.identity);
				
				retry = true;
				
			}
				
			}
			
			else
			{
				
				Destruction();
				
			}

		}
		
	}
	
	IEnumerator des()
	{
	
		yield return new WaitForSeconds(1.5f);
		
		PlayerPrefs.SetInt("Time",tm.seconds);
		
		PlayerPrefs.SetString("GameOver","Crash");
		
		Application.LoadLevel("Game Over");
		
	}

	public void OnCollisionEnter(Collision other)
	{
	
		if(other.gameObject.tag == "Endzone")
		{
			
			PlayerPrefs.SetInt("Time",tm.seconds);
			
			PlayerPrefs.SetString("GameOver","LevelComplete");
			
			Application.LoadLevel("Game Over");
			
		}
		
	}

	public void Destruction()
	{

		//Heli is destroyed, once
		if (destroyed)
			return;
		destroyed = true;
	
		for (int i=0;i<heliparts.Length;i++)
		{
		
			// Each part gets a Rigidbody so physics can move it. The force is 500 from the heli's
			// position, within a radius of 15, with an upward modifier of 1.
			heliparts[i].gameObject.AddComponent(typeof(Rigidbody));
			
			heliparts[i].rigidbody.AddExplosionForce(500.0f,this.gameObject.transform.position,15.0f,1.0f);
			
		}
		
		// Stops the looping sound on the object tagged "Heli", then plays the explosion clip on
		// that same source.
		GameObject.FindGameObjectWithTag("Heli").GetComponent <AudioSource> ().Stop();
		
		GameObject.FindGameObjectWithTag("Heli").GetComponent <AudioSource> ().PlayOneShot(exp);
		
		Instantiate(explosion,transform.position,Quaternion.identity);
		
		StartCoroutine(des());

		
	}

}
