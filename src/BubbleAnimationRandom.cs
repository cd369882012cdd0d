/*
 * Fades a bubble in at a random height and size, plays one of five fly animations, and destroys
 * its holder object when the flight is over.
 */
using UnityEngine;

public class BubbleAnimationRandom : MonoBehaviour {
	
	private tk2dSprite sprite;
	private float alpa = 0;
	private Vector3 movelr;
	private bool isAlpa = true;

	// Use this for initialization
	void Start () 
	{
		gameObject.transform.parent.parent = GameObject.Find("panel_allBubbles").transform;
		sprite = gameObject.GetComponent<tk2dSprite>();
		sprite.color = new Color(255,255,255,0);
		
		// The range scales with UIadaptation.getXY().y; a factor of 1 gives -4.8 to 4.8.
		float y = Random.Range((-480 * UIadaptation.getXY().y) / 100 ,(480 * UIadaptation.getXY().y) / 100);
		gameObject.transform.parent.localPosition = new Vector3(0,y,0.75f);
		// The integer range 100–149 gives a scale factor from 1.00 to 1.49.
		float v = Random.Range(100,150) / 100.0f;
		gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x * v,gameObject.transform.localScale.y * v,1);

        
		fly();
	}
	private  float deltaTime = 0.0f;
	// Update is called once per frame
	void Update () 
	{
		if(isAlpa)
		{
			onVisible() ;
		}
		
	}
	
	private void onVisible()
	{
		deltaTime += Time.deltaTime;
		// Alpha rises by 0.05 every 0.13 s, so full opacity takes 20 steps, about 2.6 s. After
		// that, Update stops fading.
		if( deltaTime >= 0.13f)
		{
			deltaTime = 0.0f;
			alpa += 0.05f;
			if(alpa >= 1)
			{
				isAlpa = false;
			}
			sprite.color = new Color(255,255,255,alpa);
		}
	}
	
	private void fly()
	{
		// The result is 1–5; 1 maps to BubbleAnimation and the others to BubbleAnimation2–5.
		int i = Random.Range(1,6);
		string name = string.Empty;
		if(i == 1)
		{
			name = "BubbleAnimation";
		}
		else
		{
			name = "BubbleAnimation" + i;
		}
		gameObject.GetComponent<Animation>().clip = gameObject.GetComponent<Animation>().GetClip(name);
		gameObject.GetComponent<Animation>().Play();
	}
	
	
	private void onFlyOver()
	{
		Destroy(gameObject.transform.parent.gameObject);
	}
}
