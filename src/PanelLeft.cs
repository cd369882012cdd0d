/*
 * Column of numbered buttons for choosing the inner gear size. Buttons are stacked below the first
 * by `space`; the chosen one is enlarged with DOTween and marked by `select`. Each choice is
 * broadcast as "changePanelLeft" with the button's name parsed as a number. Presses are ignored
 * while "touchIn" has paused the scene, and the choice is stored as "r" on "saveData" and restored
 * at start.
 */
using UnityEngine;
using DG.Tweening;


public class panelLeft : MonoBehaviour {
	
	
	public GameObject content;
	public GameObject select;
	
	
	public GameObject[] array;
	public int currentR;
	
	bool isPause=false;
	bool isHide=false;
	public float space = 0.55f;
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
		
		
		
		for (int index = 1; index <=array.Length; index++) {
			array[index-1].GetComponent<tk2dButton> ().ButtonPressedEvent+= onPressColorButton;
			
			if(index !=1){
				// Each later button sits `space` below the one before: with space 0.55 and the
				// first at y 2, the next two are at 1.45 and 0.9.
				array[index-1].transform.localPosition = new Vector3(-0.088f,array[index-2].transform.localPosition.y - space,0);
			}
		}

		getSave();
	}
	
	
	
	void onPressColorButton(tk2dButton source){
		if (isPause) {
			return;
		}
		AudioManagerScript.getInstance ().playOMAMapButton ();
		// Button names must parse as integers; pressing the current button does nothing.
		if (currentR == int.Parse (source.name)) {
			return;		
		}
		
		if (isHide) {
			Messenger.Broadcast<bool> ("changeHide", false);
		}
		
		
		Transform t = content.transform.Find (currentR.ToString ());
		
		float originalYY = t.localPosition.y;

		t.DOKill (false);
		
		t.DOScale(new Vector3(0.7f,0.7f,1),0.1f);
		
		currentR = int.Parse (source.name);
		
		t =source.transform;
		
		// number counts the slots between the old and new buttons. The delay 0.2 × (number - 1) /
		// number is 0 for a neighbour and about 0.13 s for a jump of three, when the 0.2 s marker
		// move is one slot short of the button.
		float number = Mathf.Abs ( originalYY - t.localPosition.y)/space;
		
		t.DOKill (false);
		
		t.DOScale(new Vector3(1f,1f,1),0.1f).SetDelay(0.2f*(number-1)/number);

		select.transform.DOKill (false);
		select.transform.DOLocalMoveY(source.transform.localPosition.y-0.31f,0.2f);

		Messenger.Broadcast<float> ("changePanelLeft",currentR);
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
		
		PlayerPrefs.SetInt("r",currentR);
	}
	
	/// <summary>
	/// Shrinks the Inspector-default button before reading the saved value, then enlarges the saved
	/// one and moves the marker; if no name matches, no button is enlarged.
	/// </summary>
	void getSave(){
		
		if(PlayerPrefs.GetInt("r",0) != 0 ){

			
			Transform t = content.transform.Find (currentR.ToString ());
			
			float originalYY = t.localPosition.y;
			
			t.transform.localScale = new Vector3(0.7f,0.7f,1);

			currentR = PlayerPrefs.GetInt("r",40);
			
			for (int index = 1; index <=array.Length; index++) {
				
				if(array[index-1].name.Equals(""+currentR)){
					select.transform.localPosition = new Vector3(select.transform.localPosition.x,array[index-1].transform.localPosition.y - 0.31f,0);
					
					array[index-1].transform.localScale = new Vector3(1f,1f,1);
					
					break;
				}
			}
			
		}
		
	}

}
