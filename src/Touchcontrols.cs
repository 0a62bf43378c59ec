using UnityEngine;

/// <summary>
/// Touch joystick: a touch that begins on this collider holds the stick until that finger ends or is
/// cancelled. Horizontal and Vertical give the finger's offset from where it began over radius.
/// </summary>
public class Touchcontrols : MonoBehaviour {

	public float radius = 2f;
	int finger = -1;
	Vector2 start;
	Vector2 offset;
	RaycastHit hit;

	void Update () {
		foreach(Touch touch in Input.touches)
		{
			// Rays come from the camera that holds the joystick.
			if(finger == -1 && touch.phase == TouchPhase.Began && Physics.Raycast(transform.parent.camera.ScreenPointToRay(touch.position), out hit) && hit.collider.gameObject == gameObject)
			{
				finger = touch.fingerId;
				start = touch.position;
			}
			if(touch.fingerId == finger)
			{
				offset = new Vector2(touch.position.x - start.x, touch.position.y - start.y);
				if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
				{
					finger = -1;
					offset = new Vector2(0f, 0f);
				}
			}
		}
	}

	public float Horizontal () {
		return Mathf.Clamp(offset.x / radius, -1f, 1f);
	}

	public float Vertical () {
		return Mathf.Clamp(offset.y / radius, -1f, 1f);
	}
}
