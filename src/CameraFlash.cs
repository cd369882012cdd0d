/*
 * Runs a white flash by raising and then lowering the sprite's alpha by 0.2 per frame. It then
 * asks the Android-tagged object for the data path on the sender's behalf and hides itself.
 */
using UnityEngine;

public class CameraFlash : MonoBehaviour {

	private Color colorEnd = new Color(1,1,1,0);
	private Color colorStart = new Color(1, 1, 1, 1);
	private bool isFlash = false;
	private float flashTime = 0.01f;
	private float flashTimeAdd = 0.2f;
	private GameObject sender = null;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(isFlash)
		{
			flashTime += flashTimeAdd;
			GetComponent<tk2dSprite>().color = new Color(1,1,1,flashTime);
			// Starting from 0.01, alpha climbs to about 1.01 in five frames, reverses, and drops
			// to about -0.19 on the eleventh frame, which ends the flash.
			if(flashTime >=1)
				flashTimeAdd = -flashTimeAdd;
			if(flashTime <= 0)
			{
				isFlash = false;
				flashTime = 0.01f;
				flashTimeAdd = 0.2f;
				GameObject.FindGameObjectWithTag("Android").SendMessage("UTAGetDir",sender);
				gameObject.SetActive(false);
			}
		}
	}

	private void onStart(GameObject _sender)
	{
		sender = _sender;
		flashTime = 0.01f;
		flashTimeAdd = 0.2f;
		isFlash = true;
	}
}
