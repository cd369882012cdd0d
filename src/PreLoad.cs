using UnityEngine;

public class PreLoad : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Touching the singleton loads the stored sound settings into Exchange at startup.
		UserData.getInstance();
		DontDestroyOnLoad (this);
	}
	// Update is called once per frame
	void Update () {
	
	}
}
