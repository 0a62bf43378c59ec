/*
 * Each frame turns the object toward peoples[i], or toward the target zone once look is false.
 * Activator(t) reveals peoples[t] and advances i unless t equals total.
 */
using UnityEngine;

public class Rescuer_Look : MonoBehaviour {
	public GameObject[] peoples;
	public int i;
	public bool look=true;
	public GameObject targetZone;
	public int total = 1;

	void Update () {
		if (look) {
						gameObject.transform.LookAt (peoples [i].transform.position);
				} else {
			gameObject.transform.LookAt (targetZone.transform.position);
				}
	}

	public void Activator(int t){
		if (t != total) {
						peoples [t].SetActive (true);
						i++;
				}
	}
}
