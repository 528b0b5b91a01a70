/*
 * Turns the object about NormalizedRotateVector by a random whole angle from 0 to 359 degrees at
 * start and again on each re-enable.
 */
using UnityEngine;

public class RandomRotateOnStart : MonoBehaviour {

	public Vector3 NormalizedRotateVector = new Vector3(0, 1, 0);
	private Transform t;
	private bool isInitialized;

	void Start () {
		t = transform; 
		t.Rotate(NormalizedRotateVector * Random.Range (0, 360));
		isInitialized = true;
	}

	void OnEnable () {
		if (isInitialized) {
			t.Rotate(NormalizedRotateVector * Random.Range (0, 360));
		}
	}
}
