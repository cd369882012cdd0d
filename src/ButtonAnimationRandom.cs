/*
 * Plays the attached animation once, the second time the object is enabled; later enables do
 * nothing because the counter has passed 2.
 */
using UnityEngine;

public class ButtonAnimationRandom : MonoBehaviour {

	
	// Use this for initialization
	private Animation an;
	void Start () {
	}
	private int time;
	private float deltaTime = 0.0f;
	private bool isCheck = false;
	private float randomTime = 0.0f;
	void OnEnable()
	{
		time ++;
		if(time == 2)
		{
			randomTime = 0f;
			an = GetComponent<Animation>();
			isCheck =true;
			deltaTime = 0.0f;
		}
	}
	// Update is called once per frame
	void Update () 
	{
		if(isCheck)
		{
			isCheck = false;
			playAnimation();
		}
	}
	
	private void playAnimation()
	{
		an.Play();
	}
	
	private void stopButtonAnimation()
	{
		if(an.isPlaying)
		{
			an.Stop();
			// Stopping leaves the object at whatever scale the animation reached, so the scale is
			// reset here.
			this.gameObject.transform.localScale = new Vector3(1,1,1);
		}
	}
}
