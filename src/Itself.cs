using UnityEngine;
public class Itself : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Keeps this object alive across scene loads.
		DontDestroyOnLoad (this);
	}
	// Update is called once per frame
	void Update () {
	
	}
}
