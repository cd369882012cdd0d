using UnityEngine;
public class ItselfMask : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Keeps the mask object alive across scene loads.
		DontDestroyOnLoad (this);
	}
	// Update is called once per frame
	void Update () {
	}
}
