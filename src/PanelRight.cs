/*
 * Palette of sixteen colour buttons named "c1" to "c16". A press takes the button sprite's colour,
 * broadcasts it as "changeColor" and moves the marker under it. Presses are ignored while paused,
 * and a press unhides the ring first. The button name is saved as "color", and at start a saved
 * name other than "0" recolours PanelControl and moveR directly through SendMessage.
 */
using UnityEngine;
using DG.Tweening;

public class PanelRight : MonoBehaviour {
	
	public GameObject panel_control;
	public GameObject moveR;

	public GameObject content;
	public GameObject select;
	
	public Color currentColor;
	
	bool isPause=false;
	bool isHide=false;
	string colorNum = "c2";
	
	void Start () {
		init ();
	}
	
	void Update () {
	
	}
	
	void init(){
		
		Messenger.AddListener ("touchIn",touchIn);
		Messenger.AddListener ("touchOut",touchOut);
		Messenger.AddListener<bool> ("changeHide",onChangeHide);

		Messenger.AddListener ("saveData",onSaveData);

		for (int index = 1; index <=16; index++) {
			content.transform.Find ("c"+index.ToString ()).GetComponent<tk2dButton> ().ButtonPressedEvent+= onPressColorButton;
		}

		getSave ();
	}
	
	void onPressColorButton(tk2dButton source){
		if (isPause) {
				return;
		}
		AudioManagerScript.getInstance ().playOMAMapButton ();
		if (isHide) {
			Messenger.Broadcast<bool> ("changeHide", false);
		}		
		colorNum = source.name;
		currentColor = source.GetComponent<tk2dSprite>().color;

		Messenger.Broadcast ("changeColor",currentColor);
		// The marker sits a fixed offset below the chosen button, and getSave uses the same
		// offset.
		select.transform.localPosition = source.transform.localPosition+new Vector3(0.007f,-0.68f,0);
	}
	
	void touchIn(){
		isPause =true;
	}
	
	void touchOut(){
		isPause =false;
	}
	
	

	
	void onChangeHide(bool _isHide){
		isHide = _isHide;
	}
	
	void onSaveData(){
		
		PlayerPrefs.SetString("color",colorNum);
	}

	void getSave(){
	
		if(PlayerPrefs.GetString("color","0").Equals("0")==false){
			colorNum = PlayerPrefs.GetString("color","0");
			select.transform.localPosition = (content.transform.Find(colorNum).transform.localPosition+new Vector3(0.007f,-0.68f,0));
			currentColor = content.transform.Find(colorNum).GetComponent<tk2dSprite>().color;
			panel_control.SendMessage("onChangeColor",currentColor);
			moveR.SendMessage("onChangeColor",currentColor);
		}
	}
	
}
