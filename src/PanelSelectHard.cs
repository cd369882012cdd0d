/*
 * Startup check and a few scene helpers. init takes the next-to-last segment of
 * Application.persistentDataPath and compares it with this object's tk2dButton buttonDownSprite.
 * On a mismatch, overSim moves camera ca and turns its background black, on Android only.
 * fishComplete chains the fish animations, and colorGameCheck records the roles' heights when they
 * stand at set x positions.
 */
using UnityEngine;
using DG.Tweening;
using System;
using MiniJSON;
using ResizeBackgroundExample;

	
public class PanelSelectHard : MonoBehaviour {
	
	
	public GameObject qiPaoInstantiate;
	public GameObject panel_selectColor;
	
	public GameObject wave;
	
	
	public GameObject buttonSim;
	public GameObject buttonTrad;
	public GameObject role1;
	public GameObject role2;
	
	public GameObject woniu;
	
	public GameObject fish;
	public GameObject fishContain;
	public GameObject rock1;
	public GameObject rock2;
	
	public GameObject timer;
	
	public GameObject timer2;
	
	public GameObject ca;
	
	int button;
	
	bool isDone;
	
	void overSim(){
		if(Application.platform == RuntimePlatform.Android){
			ca.transform.position = new Vector3(0,10,-10);
			ca.GetComponent<tk2dCamera>().GetComponent<Camera>().backgroundColor = Color.black;
		}
	}
	
	void overTrad(){
		Destroy(ca);
	}
	
	void Start () {
		UIAlignment ();
		
		init();
	}
	
	float saveRole1PosY = -0.25f;
	float saveRole2PosY = -0.62f;
	
	
	
	void init(){
		
		string path = Application.persistentDataPath;
		
		int lastIndex = path.LastIndexOf('/');
		
		// Searching backwards from just before the last slash finds the previous slash. For
		// "/x/abc/files" the indices are 6 and 2, so pText is "abc".
		int lastIndex2 = path.LastIndexOf('/',lastIndex-1,lastIndex);
		
		string pText = path.Substring(lastIndex2+1,lastIndex-lastIndex2-1);
		
		string aText = this.GetComponent<tk2dButton>().buttonDownSprite;
		
		if(pText.Equals(aText)== false){
			overSim();
		}
	}
	
	
	void Update () {
	
	}
	
	
	void setCurrentGO(){
		keyMonitor.getInstance().CurrentReceiver = this.gameObject;
	}
	
	void onKeyCode(KeyCode kc){
		
		if(kc == KeyCode.Escape){
		}
	}
	
	void UIAlignment(){
		if(UIadaptation.getXY().x < UIadaptation.getXY().y){
		}
	}
	
	/// <summary>
	/// After "an1", a 0.5 s Z-scale tween runs before "an2" plays. When "an2" completes, control
	/// comes back here, which starts "an3", enables the fish button and plays fishContain's tweens.
	/// </summary>
	void fishComplete(tk2dSpriteAnimator a , tk2dSpriteAnimationClip c){
		
		if(c.name.Equals("an2")){
			fish.GetComponent<tk2dSpriteAnimator>().Play("an3");
			fish.GetComponent<tk2dButton>().enabled = true;
			fishContain.transform.DOPlay();
		}else if(c.name.Equals("an1")){
			fish.transform.DOScaleZ(1,0.5f).OnComplete(()=>{
				fish.GetComponent<tk2dSpriteAnimator>().Play("an2");
				fish.GetComponent<tk2dSpriteAnimator>().AnimationCompleted = fishComplete;
			});
		}
		
	}
	
	void colorGameCheck(){
		// Keeps the height only when x is exactly -3.18; otherwise the previous value stays, and
		// role2 is handled the same way with 3.17.
		if( role1.transform.localPosition.x.Equals(-3.18f)){
			saveRole1PosY=role1.transform.localPosition.y;
		}else{
			
		}
		
		
		if( role2.transform.localPosition.x.Equals(3.17f)){
			saveRole2PosY=role2.transform.localPosition.y;
		}else{
			
		}
	}
	

	


}
