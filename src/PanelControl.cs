/*
 * Drives a spirograph drawing scene: dragging the inner gear moves it around a fixed centre, and
 * the pen dot's positions are added to Vectrosity lines. Update turns each pointer movement into a
 * signed angle. runStep splits that angle into fixed degree increments that move and rotate
 * targetR, and every 500 points a new VectorLine continues the stroke. The side panels reach this
 * component through Messenger events for radius, colour, hiding and pause. The "saveData"
 * broadcast lets each panel write its own PlayerPrefs keys before the scene captures a picture and
 * loads "home".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;
using Vectrosity;
using DG.Tweening;
using ExtensionMethods;


public class PanelControl : MonoBehaviour {
	
	
	public GameObject panelExitInstantiate;
	public GameObject flash;
	public GameObject p1;
	public GameObject p4;
	
	/// <summary>
	/// True while spriteSave shows a saved picture instead of nomralBG; the eraser uses it to
	/// switch back.
	/// </summary>
	bool isHaveSaveLine = false;
	public GameObject nomralBG;
	public GameObject spriteSave;
	public Camera cameraBG;
	private void Start () {
		ADControl.getInstance().ShowTableScreenEnum(TableScreenEnum.GAME.ToString());

		setCurrentGO ();
		init ();	

		// Rest popups are allowed from here on; onPanelRestShow turns them off again while its
		// panel is open.
		ADControl.getInstance().IsCanShowRest = true;
		ADControl.getInstance().PanelRestShowCallBack += onPanelRestShow;
		
	}

	void onPanelRestShow()
	{
		// Blocks further rest popups and marks one as shown until the panel reports "quit", which
		// resets both flags and destroys the panel.
		ADControl.getInstance().IsCanShowRest = false;
		
		ADControl.getInstance().IsShow = true;
		GameObject panelExit = Instantiate(panelExitInstantiate) as GameObject;
		panelExit.GetComponent<PanelExit>().initDelegate("xiuxi",(string paras)=>{
			if(paras.Equals("quit")){
				Destroy(panelExit);
				ADControl.getInstance().IsCanShowRest = true;
				ADControl.getInstance().IsShow = false;
			}
		});
	}



	public Color currentColor;
	public bool isPause = false;
	private int currentR = 40;
	private bool isRun = true;
	
	/// <summary>
	/// Set once the pointer moves during a press; on release it separates a tap on the gear, which
	/// pauses, from a drag.
	/// </summary>
	private bool isMove = false;

	
	/// <summary>
	/// True from a press on a tagged object until release; Update computes rotation only while it
	/// is set.
	/// </summary>
	private bool isCheck=false;
	private Vector2 dotV2 = Vector2.zero;
	/// <summary>
	/// Last pointer position in world space, compared each frame so an unmoved pointer does no
	/// work.
	/// </summary>
	private Vector2 vInputLast = Vector2.zero;
	/// <summary>
	/// Local-space centre that targetR orbits at radius ROut - rIn.
	/// </summary>
	public Vector2 centerPoint = new Vector2 (0, 0);


	
	private GameObject touchIner = null;
	private GameObject touchDot = null;
	// Update is called once per frame
	void Update () {
		if (isRun&& !isPause) {

						// A press is tracked only when the ray hits a collider tagged "iner" or
						// "dot"; any other hit, or no hit, leaves isCheck false.
						if (Input.GetMouseButtonDown (0)) {
								Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
								RaycastHit hit;
								if (Physics.Raycast (ray, out hit)) {
										GameObject go = hit.collider.gameObject;
										if (go.tag.Equals ("iner")) {
												isMove = false;	
												touchIner = go;
												vInputLast = Camera.main.ScreenToWorldPoint (Input.mousePosition);
												isCheck = true;
										} else if (go.tag.Equals ("dot")) {

												touchDot = go;
												vInputLast = Camera.main.ScreenToWorldPoint (Input.mousePosition);
												isCheck = true;

										}
						
								}
						}

						// Release always sends the gear-move broadcast with false and a zero
						// angle, whether or not a press was tracked.
						if (Input.GetMouseButtonUp (0)) {	
								isCheck = false;	
								Messenger.Broadcast<bool, float> ("gearMove", false, 0f);
				
								if (touchIner != null) {
					
										// No movement since the press counts as a tap on the gear:
										// it broadcasts "touchIn", disables the three buttons and
										// pauses until onTouchOut restores them.
										if (!isMove) {
							ADControl.getInstance().IsCanShowRest = false;
												

												Messenger.Broadcast ("touchIn");
												
												buttonEraser.GetComponent<tk2dButton> ().enabled = false;
												buttonHide.GetComponent<tk2dButton> ().enabled = false;
												buttonBack.GetComponent<tk2dButton> ().enabled = false;
												isPause = true;
										} else {
												isMove = false;
										}
										touchIner = null;
								} else {
					
										isMove = false;
										touchIner = null;
								}	

				

						}

						if (isCheck) {
								Vector2 vInput = Camera.main.ScreenToWorldPoint (Input.mousePosition);

				 
								// Returning here ends this frame's Update when the pointer has not
								// moved, so Rad is never computed for a zero-length drag.
								if (vInput.Equals (vInputLast)) {
										return;
								} 

								isMove = true;
								Vector2 vDelta = vInput - vInputLast; 	 
								Vector2 v1 = (vInput - new Vector2 (-0.237f, -0.481f));
								Vector2 v2 = (vInputLast - new Vector2 (-0.237f, -0.481f)); 
								// Rad is the unsigned angle between the old and new pointer
								// positions as seen from the fixed point (-0.237, -0.481).
								// Clamping the cosine keeps Acos from returning NaN when rounding
								// pushes it just past ±1.
								float Rad = Mathf.Acos (Mathf.Clamp (Vector2.Dot (v1, v2) / (v1.magnitude * v2.magnitude), -1f, 1f));
								Messenger.Broadcast<bool, float> ("gearMove", true, Rad);

								Vector2 vChange = new Vector2 ((targetR.transform.localPosition.x) - centerPoint.x,
					                           (targetR.transform.localPosition.y) - centerPoint.y);
								vInputLast = vInput;
								// cross reduces to vChange.x * vDelta.y - vChange.y * vDelta.x,
								// the 2D cross product of the gear's offset from centerPoint and
								// the drag. Example: the gear at offset (1.492, 0) dragged
								// straight up by 0.1 gives 0.149, which is positive, so runStep
								// gets +Rad and degM grows.
								float cross = -vDelta.x * (vChange.y - vDelta.y) + vDelta.y * (vChange.x - vDelta.x);
		
								if (cross > 0) {
										runStep (Rad);
								
								} else {
										runStep (-Rad);
								
								}                                
						}
				}
				
	}
	
	
	
	void onPause(bool b){
		isPause = b;
	}
	
	
	public float stepRotation = 0.0f;
	/// <summary>
	/// Gear spin in degrees, held as a decimal so repeated 0.2° steps add exactly; stepRotation is
	/// its float copy for the transform.
	/// </summary>
	public decimal stepRotationM=0.0M;
	
	public decimal stepRotationIncreaseMABS = 0.0M;
	public decimal stepRotationIncreaseM = 0.0M;
	/// <summary>
	/// Degrees of spin per degree of orbit, set to (105 - num) / num; num 40 gives 1.625, the value
	/// init uses.
	/// </summary>
	public decimal stepRotationRatioM = 0.0M;
	
	public float increaseDeg = 0.2f;
	/// <summary>
	/// increaseDegMABS is the size of one orbit step; increaseDegM carries its sign for the current
	/// direction.
	/// </summary>
	public decimal increaseDegM = 0.2M;
	public decimal increaseDegMABS = 0.2M;
	public float ROut = 1.992f;
	public float rIn = 0.5f;
	
	/// <summary>
	/// Next free slot in pathPoints; it drops back to 1 when a full array is replaced by a new
	/// line.
	/// </summary>
	public int pathIndex = 0;
	/// <summary>
	/// Orbit angle of the gear around centerPoint in degrees, kept within ±360 by runStep; deg is
	/// its float copy.
	/// </summary>
	public decimal degM = 0.0M;
	public float deg = 0.0F;

	
	/// <summary>
	/// Every line made for the current drawing, so the eraser can destroy them all.
	/// </summary>
	public List<VectorLine> VectorLineList = new List<VectorLine>();
	
	// 目标点，直线连接中的点数量
	public int maxPoints = 500;
	
	/// <summary>
	/// Point array shared with pathLine: runStep writes into it and pathLine draws the filled
	/// range.
	/// </summary>
	private Vector3[] pathPoints;
	public VectorLine pathLine;
	
	
	public Material lineMaterial;
	
	/// <summary>
	/// Suffix for line object names; onNewVectorLine and the eraser name the first line "vector1"
	/// and leave the counter at 2.
	/// </summary>
	int lineCount = 1;
	
	public int sortingOrderVectorLine = 1;
	
	public float thick = 15f;
	public GameObject panel_line;
	
	/// <summary>
	/// Advances the gear by Rad radians in fixed increments of increaseDeg degrees and appends pen
	/// positions to the current line. For example, Rad 0.1 is
	/// about 5.73°, which with increaseDeg 0.2 gives 28 steps.
	/// </summary>
	void runStep (float Rad)
	{
		// An angle smaller than one increment in either direction is dropped, not carried over,
		// because Update has already replaced vInputLast.
		if (Rad >= 0 && Rad * Mathf.Rad2Deg < increaseDeg) {
			return;
		} 
		if (Rad < 0 && Rad * Mathf.Rad2Deg > -increaseDeg) {
			return;
		}
		
		int step = Mathf.Abs ((int)(Rad * Mathf.Rad2Deg / increaseDeg));
		
		if (step >= 1) {

			
			// Redrawing from two slots before the first new point joins the new points to the part
			// already drawn; when a new line starts, this becomes 0.
			int newIndex = pathIndex - 2;
			
			
			for (int index = 1; index <= step; index++) {
				if (Rad > 0) {
					
					increaseDegM = increaseDegMABS;
					stepRotationIncreaseM = stepRotationIncreaseMABS;				
				
				} else {
					
					increaseDegM = -increaseDegMABS;
					stepRotationIncreaseM = -stepRotationIncreaseMABS;				
				
				}
				
				degM += increaseDegM;
				
				// One wrap is enough to keep degM within ±360, because each step changes it by
				// only increaseDeg.
				if ((degM) > 360.0M) {
					degM -= 360.0M;
				} else if ((degM) < -360.0M) {
					degM += 360.0M;
				}
				deg = (float)degM;
				

				// Puts the gear centre on a circle of radius ROut - rIn; with the defaults, 1.992
				// - 0.5 gives 1.492.
				float x = ((ROut - rIn) * Mathf.Cos (deg * Mathf.Deg2Rad) + centerPoint.x);
			    float y = ((ROut - rIn) * Mathf.Sin (deg * Mathf.Deg2Rad) + centerPoint.y);
				
			    targetR.transform.localPosition = new Vector3 (x, y, 1);
				
			
				// The gear spins against its orbit by ratio times step, and subtracting the
				// truncated quotient removes whole turns. Example: ratio 1.625 and a +0.2° orbit
				// step take 0.325° off the spin.
				stepRotationM -= stepRotationRatioM * increaseDegM;
				stepRotationM = stepRotationM - (int)(stepRotationM / 360.0M) * 360.0M;
				stepRotation = (float)stepRotationM;
				
				targetR.transform.localEulerAngles = new Vector3(0,0,stepRotation);
				
				
				dotV2.x = dot.transform.position.x;
				dotV2.y = dot.transform.position.y;
				
				// Only the first step, the last step and every 40th step of a call are stored. A
				// 28-step call stores two points, and a 100-step call stores four (steps 1, 40, 80
				// and 100).
				if (index%40==0||index == step || index == 1) {
					pathPoints [pathIndex] = dot.transform.position;
					pathIndex++;
					
					// When the array is full, the old line is drawn up to its last slot. A new
					// line with a new array then starts at the current pen position, so the stroke
					// carries on across VectorLine objects of maxPoints points each.
					if (pathIndex == maxPoints) {
						
						pathLine.minDrawIndex = newIndex;
						pathLine.maxDrawIndex = pathIndex - 1;
						pathLine.Draw ();	
						newIndex = 0;
						
						pathIndex = 0;
						pathPoints = new Vector3[maxPoints];					
						pathPoints [0] = dot.transform.position;
						pathIndex++;
						
						pathLine = new VectorLine ("DrawnLine", pathPoints, lineMaterial, thick, LineType.Continuous, Joins.None);
						pathLine.SetColor (currentColor);
						pathLine.sortingOrder = sortingOrderVectorLine;
						pathLine.smoothColor=true;
						
						VectorLineList.Add (pathLine);
						pathLine.vectorObject.transform.parent=panel_line.transform;
						
						pathLine.vectorObject.name = "vector" + lineCount.ToString ();
						
						lineCount++;
					} else {
						
						// Otherwise only the drawn range grows; the single Draw after the loop
						// shows every point added in this call.
						pathLine.maxDrawIndex = pathIndex - 1;
					}
				}
			}
			
			pathLine.minDrawIndex = newIndex;
			pathLine.Draw ();			
			
		} else {
			
			return;
		
		}
	}
	
	/// <summary>
	/// Makes this object the keyMonitor receiver; onTouchOut repeats this after the pause ends.
	/// </summary>
	void setCurrentGO(){
		keyMonitor.getInstance().CurrentReceiver = this.gameObject;
	}
	
	void UIAlignment(){
		
	}
	
	/// <summary>
	/// Escape acts like the back button and opens the exit panel.
	/// </summary>
	void onKeyCode(KeyCode kc){
		
		if(kc == KeyCode.Escape){
			onButtonBack();	
		}
	}	
	
	
	
	
	//ui
	public GameObject panelLeft;
	public GameObject panelRight;
	
	public GameObject buttonHide;
	public GameObject buttonBack;
	public GameObject buttonEraser;
	
	public GameObject targetR;
	public GameObject staticR;
	
	public GameObject dot;
	
	bool isHide = false;
	
	/// <summary>
	/// Subscribes to panel events and sets the default gear (ratio 1.625, spin -3°, orbit 0°). It
	/// then attaches Vectrosity to the main camera and creates the first line. getCapture and
	/// getSave run last so that saved values replace these defaults.
	/// </summary>
	void init(){
		Messenger.AddListener<float,float,float>("changeR",onChangeR);
		Messenger.AddListener<Color>("changeColor",onChangeColor);
		Messenger.AddListener<GameObject>("changeDot",onChangeDot);
		Messenger.AddListener<bool>("changPause",onPause);
		Messenger.AddListener("touchOut",onTouchOut);
		Messenger.AddListener("newVectorLine",onNewVectorLine);
		Messenger.AddListener<bool>("changeHide",onChangeHide);
	
		
		increaseDegMABS = (decimal)increaseDeg;
		
		stepRotationRatioM = 1.625M;

		
		float x = centerPoint.x + (ROut-rIn);
		float y = centerPoint.y;		
	
		stepRotationM =  -3;
		degM = 0.0M;
		
		targetR.transform.localPosition = new Vector3(x, y, 1);
		targetR.transform.localEulerAngles = new Vector3(0,0,(float)stepRotationM);
		
		// cameraLine is the camera Vectrosity draws lines with; screenShot captures it later.
		cameraLine = VectorLine.SetCamera (Camera.main,CameraClearFlags.Depth,true);
		
		VectorLine.SetVectorCamDepth (1);
		
		onNewVectorLine ();
		
		getCapture();
		getSave();
	}
	
	/// <summary>
	/// Applies a new gear: r becomes its radius and num sets the spin ratio. The orbit restarts at
	/// 0° with initRotation as its spin, while the current line and pathIndex carry on.
	/// </summary>
	void onChangeR(float num,float r,float initRotation){
		rIn = r;
		
		increaseDegMABS = (decimal)increaseDeg;
		
		stepRotationRatioM = (decimal)((105-num)/num);
		
		float x = centerPoint.x + (ROut- rIn);
		float y = centerPoint.y;
		
		stepRotationM = (decimal)initRotation;
		degM = 0.0M;
		
		targetR.transform.localPosition = new Vector3(x, y, 1);
		targetR.transform.localEulerAngles = new Vector3(0,0,initRotation);
	}
	
	void onChangeColor(Color value){
		
		currentColor  = value;
		
		// Recolours only the slots from pathIndex to the end, so points already drawn keep their
		// old colour.
		pathLine.SetColor(currentColor,pathIndex,maxPoints);
	}
	
	void onChangeDot(GameObject go){
		dot = go;
	}	
	
	
	
	/// <summary>
	/// Starts a new pathPoints array and line without destroying earlier lines, which stay in
	/// VectorLineList.
	/// </summary>
	void onNewVectorLine(){
		
		
		pathPoints = new Vector3[maxPoints];
		
		
		pathLine = new VectorLine ("DrawnLine", pathPoints,lineMaterial,thick,LineType.Continuous,Joins.None);
		pathLine.SetColor (currentColor);
		pathLine.sortingOrder = sortingOrderVectorLine;
		
		pathLine.smoothColor=true;
		VectorLineList.Add (pathLine);
		
		pathLine.vectorObject.transform.parent=panel_line.transform;
		
		lineCount = 1;
		
		pathLine.vectorObject.name = "vector" + lineCount.ToString();		
		
		lineCount = 2;
		pathIndex = 0;
		
	}
	
	/// <summary>
	/// Undoes the tap pause from Update: input, the buttons, the keyMonitor receiver and rest
	/// popups all come back.
	/// </summary>
	void onTouchOut(){
		isRun = true;
		isPause = false;
		setCurrentGO ();
		buttonEraser.GetComponent<tk2dButton> ().enabled = true;
		buttonHide.GetComponent<tk2dButton> ().enabled = true;
		buttonBack.GetComponent<tk2dButton> ().enabled = true;
		ADControl.getInstance().IsCanShowRest = true;
	}
	
	void onChangeHide(bool _isHide){
		isHide = _isHide;
		if( isHide){
			staticR.SetActive(false);
		}else{
			staticR.SetActive(true);
		}
	}
		
	/// <summary>
	/// The sound plays even while paused. The broadcast flips the hidden state, which onChangeHide
	/// then applies here and in both side panels.
	/// </summary>
	void onButtonHide () {
		AudioManagerScript.getInstance().playOMAButton();	
		if (isPause) {
				return;
		}
		if (isHide) {
			buttonHide.GetComponent<tk2dSprite> ().SetSprite ("htt_eye_on");
			Messenger.Broadcast<bool> ("changeHide", false);
		} else {
			buttonHide.GetComponent<tk2dSprite> ().SetSprite ("htt_eye_off");
			Messenger.Broadcast<bool> ("changeHide", true);
		}	
	}
	
	/// <summary>
	/// Hides the ring and panels and locks input so only the drawing shows. flash receives
	/// "onStart" with this object, and screenShotToDisk restores everything after saving.
	/// </summary>
	void onButtonShare(){
		AudioManagerScript.getInstance().playOMAButton();
		AudioManagerScript.getInstance().playCamera();
		if (isPause) {
				return;
		}
		LockScreen.getInstance().lockAll();
		staticR.SetActive (false);
		panelLeft.SetActive (false);
		panelRight.SetActive (false);
		flash.SetActive(true);
		flash.SendMessage("onStart",this.gameObject);
	}
	
	public void getDir(string dir){
		onSavePicToDisk(dir);
	}
	
	/// <summary>
	/// The capture spans from p1 to p4 horizontally over the full height; p1 at 100 px and p4 at
	/// 900 px give an 800-pixel-wide rectangle starting at x 100.
	/// </summary>
	void onSavePicToDisk(string dir){
		Vector2 v1 = Camera.main.WorldToScreenPoint(p1.transform.position);
		Vector2 v4 = Camera.main.WorldToScreenPoint(p4.transform.position);
		StartCoroutine (screenShotToDisk (new Rect (v1.x, 0, v4.x - v1.x, Screen.height),dir));
		
	}
	
	/// <summary>
	/// Reveals a hidden ring first, destroys every line, drops the saved background picture and
	/// starts one empty line, which matches the state after onNewVectorLine.
	/// </summary>
	void onButtonEraser () {
		if (isPause) {
				return;
		}
		AudioManagerScript.getInstance().playOMAButton();
		if (isHide) {
			onButtonHide ();
		}
		for (int index = 1; index <= VectorLineList.Count; index++) {
			pathLine = VectorLineList [index - 1];
			VectorLine.Destroy (ref pathLine);
		}
		VectorLineList.Clear ();
		if(isHaveSaveLine){
			isHaveSaveLine = false;
			nomralBG.SetActive(true);
			spriteSave.SetActive(false);
		}
		pathPoints = new Vector3[maxPoints];
		
		pathLine = new VectorLine ("DrawnLine", pathPoints,lineMaterial,thick,LineType.Continuous,Joins.None);
		pathLine.SetColor (currentColor);
		pathLine.sortingOrder = sortingOrderVectorLine;
		
		pathLine.smoothColor=true;
		VectorLineList.Add (pathLine);
		pathLine.vectorObject.transform.parent=panel_line.transform;
		
		lineCount = 1;
		
		pathLine.vectorObject.name = "vector" + lineCount.ToString();		
		
		lineCount = 2;
		pathIndex = 0;
		
	}
	
	/// <summary>
	/// "close" allows rest popups again. "quit" removes the subscription made in Start, has every
	/// "saveData" listener write to PlayerPrefs, then captures the screen and loads "home".
	/// </summary>
	void onButtonBack(){
		AudioManagerScript.getInstance().playOMAButton();
		ADControl.getInstance().IsCanShowRest = false;
		ADControl.getInstance().IsShow = true;
		GameObject panelBack = Instantiate(panelExitInstantiate) as GameObject;
		panelBack.GetComponent<PanelExit>().initDelegate("fanhui",(string paras)=>{
			ADControl.getInstance().IsShow = false;
			if(paras.Equals("close")){
				ADControl.getInstance().IsCanShowRest = true;
			}else if(paras.Equals("quit")){
				ADControl.getInstance().PanelRestShowCallBack -= onPanelRestShow;
				saveData();
				saveCapture();
			}
		});
	}
	
	IEnumerator screenShotToDisk(Rect rect,string dir){
		// ReadPixels needs the finished frame, so the read waits for the end of the frame.
		yield return new WaitForEndOfFrame ();
		
		Texture2D screenShot = new Texture2D ((int)(rect.width), (int)(rect.height), TextureFormat.RGB24, false);
		screenShot.ReadPixels (rect, 0, 0);

		screenShot.Apply ();	
		
		// The file name uses local time to the second, so two saves within one second share a
		// name.
		string strTime = System.DateTime.Now.ToString ("yyyyMMddHHmmss"); 
		byte[] bytes = screenShot.EncodeToPNG ();
		string filename = dir + "/" + strTime + ".png";
		
		Debug.Log (filename);
		File.WriteAllBytes (filename, bytes);
		Destroy (screenShot);
		
		// The ring comes back only if it was not hidden.
		if (!isHide) {
			staticR.SetActive (true);
		}
		panelLeft.SetActive (true);
		panelRight.SetActive (true);
		
		LockScreen.getInstance().unlockAll();
	}
	
	
	
	public Camera cameraLine;

	/// <summary>
	/// Turns cameraBG on just for the capture, so CaptureCamera gets the background along with the
	/// lines, then loads the "home" scene.
	/// </summary>
	IEnumerator screenShot(){
		yield return new WaitForEndOfFrame ();
		cameraBG.gameObject.SetActive(true);
		ScreenShot.CaptureCamera (cameraLine, cameraBG, new Rect (0f, 0f, Screen.width, Screen.height));
		cameraBG.gameObject.SetActive(false);

		
		Application.LoadLevel ("home");
	}
	
	void saveCapture(){
		StartCoroutine (screenShot ());
	}
	
	/// <summary>
	/// Only posDeg is written here; the radius and colour keys come from the side panels'
	/// "saveData" listeners.
	/// </summary>
	void saveData(){
		Messenger.Broadcast ("saveData");

		PlayerPrefs.SetFloat("posDeg",deg);
	}	
	
	/// <summary>
	/// Runs only when "r" was saved. It restores the radius, spin ratio, spin and orbit angle, but
	/// places the gear at the saved posX/posY instead of deriving its position from posDeg.
	/// </summary>
	void getSave(){
		if(PlayerPrefs.GetInt("r",0) != 0 ){
		
			// r is read as an int into a float, so the ratio below uses float division: a stored
			// 40 gives 1.625, as in init.
			float r = PlayerPrefs.GetInt("r",40);
			float R = PlayerPrefs.GetFloat("R",0.8f);
			
			float posR = PlayerPrefs.GetFloat("posR",-3f);
			float posX = PlayerPrefs.GetFloat("posX",0f);
			float posY = PlayerPrefs.GetFloat("posY",0f);

			
			rIn = R;
			deg = PlayerPrefs.GetFloat("posDeg",0f);


			
			increaseDegMABS = (decimal)increaseDeg;
			
			stepRotationRatioM = (decimal)((105-r)/r);		
			
			stepRotationM = (decimal)posR;
			
			degM = (decimal)deg;
			

			targetR.transform.localPosition = new Vector3(posX, posY, 1);
			targetR.transform.localEulerAngles = new Vector3(0,0,posR);
		}
	}

	/// <summary>
	/// A SaveSprite held in Exchange replaces the normal background. Its scale is 720 over the
	/// texture height, so a picture 1440 pixels tall is shown at 0.5.
	/// </summary>
	void getCapture(){
		if(Exchange.SaveSprite == null){
			nomralBG.SetActive(true);
		
			isHaveSaveLine = false;
		}else{
			SpriteRenderer r = spriteSave.GetComponent<SpriteRenderer>();
			r.sprite = Exchange.SaveSprite;
			nomralBG.SetActive(false);
			spriteSave.transform.localScale = new Vector3(720f/r.sprite.texture.height,720f/r.sprite.texture.height,1);			
			isHaveSaveLine = true;
		}
	}
	IEnumerator getSavePng(string filename){
		WWW www = new WWW(filename);
		
		while(!www.isDone){
			
		}
		
		if(www.error == null){
			SpriteRenderer r = spriteSave.GetComponent<SpriteRenderer>();
			r.sprite = Sprite.Create(www.texture,new Rect(0,0,www.texture.width,www.texture.height),new Vector2(0.5f,0.5f));
			nomralBG.SetActive(false);
			// When getXY's x is at least its y, the loaded picture is scaled by 1152 over its
			// width; otherwise by 768 over its height. On an error the scene falls back to
			// nomralBG.
			if(UIadaptation.getXY().x >= UIadaptation.getXY().y){
				spriteSave.transform.localScale = new Vector3(1152f/www.texture.width,1152f/www.texture.width,1);
			}else{
				spriteSave.transform.localScale = new Vector3(768f/www.texture.height,768f/www.texture.height,1);
			}
			isHaveSaveLine = true;
		}else{
			nomralBG.SetActive(true);
			isHaveSaveLine = false;
		}
		yield return www;
	}
}
