/*
 * Keeps the first instance alive across scene loads and destroys any later duplicate's GameObject.
 */
using UnityEngine;

public class DontDestoryObject : MonoBehaviour {

	private static DontDestoryObject _instance;
	void Awake () {

		if (_instance == null) {
			_instance = this;
			DontDestroyOnLoad (this);
		} else if (this != _instance) {
			Destroy (gameObject);
		}
	}

	// Update is called once per frame
	void Update () {

	}
}
