/*
 * Holds an array of image objects, a current image and raycast fields; Start is empty.
 */
using UnityEngine;

public class imagehandler : MonoBehaviour {

	public GameObject[] images;

	public GameObject currentimage;

	private int index;

	private RaycastHit hit;

	private Ray myRay;

	// Use this for initialization
	void Start () {
	
	}
	
}
