/*
 * Switches game audio on and off with a clickable sprite, saving the choice as the PlayerPrefs key
 * "Sound" (1 means on and is the default, 0 means off). Awake applies the saved value. Update
 * flips it on a left click on "Sound Button", then reapplies the sprite, volume and pause.
 */
using UnityEngine;

public class Game_Sound : MonoBehaviour {

	public Sprite[] Sounds;
	
	private SpriteRenderer renderer;
	
	private Ray ray;
	
	private RaycastHit hit;
	
	void Awake () {
	
		renderer = GetComponent <SpriteRenderer> ();
		
		// Sounds[0] is shown while sound is on and Sounds[1] while it is off, so the array needs
		// at least two sprites.
		renderer.sprite = PlayerPrefs.GetInt("Sound",1)==1?Sounds[0]:Sounds[1];

		AudioListener.volume = PlayerPrefs.GetInt("Sound",1)==1?1.0f:0.0f;

		AudioListener.pause = PlayerPrefs.GetInt("Sound",1)==1?false:true;

	}

	void Update ()
	{

		// The parent object must carry a Camera, because the click ray is cast from it.
		ray = transform.parent.GetComponent <Camera> ().ScreenPointToRay(Input.mousePosition);

		if (Physics.Raycast(ray, out hit) && Input.GetMouseButtonDown(0) && hit.collider.gameObject.name == "Sound Button") 
		{
	
			PlayerPrefs.SetInt("Sound", PlayerPrefs.GetInt("Sound",1)==1?0:1);
			
			renderer.sprite = PlayerPrefs.GetInt("Sound",1)==1?Sounds[0]:Sounds[1];

			AudioListener.volume = PlayerPrefs.GetInt("Sound",1)==1?1.0f:0.0f;

			AudioListener.pause = PlayerPrefs.GetInt("Sound",1)==1?false:true;

		}

	}

}
