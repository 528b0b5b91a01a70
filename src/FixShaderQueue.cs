/*
 * Adds AddQueue to the render queue of the object's renderer material, or else of its projector's
 * material 0.1 s later.
 */
using UnityEngine;

public class FixShaderQueue : MonoBehaviour {
	public int AddQueue = 1;

	void Start() {
		if (GetComponent<Renderer>() != null) {
			GetComponent<Renderer>().sharedMaterial.renderQueue += AddQueue;
		} else {
			Invoke("SetProjectorQueue", 0.1f);
		}
	}

	void SetProjectorQueue() {
		GetComponent<Projector>().material.renderQueue += AddQueue;
	}

	void Update() {
	}
}
