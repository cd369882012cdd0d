/*
 * A persistent behaviour polls Escape or A each frame and, unless the screen is locked, forwards
 * it as Escape to a singleton that sends onKeyCode to the current receiver object.
 */
using UnityEngine;

public class ItselfKeyMonitor : MonoBehaviour {
	void Start () {
		DontDestroyOnLoad (this);
	}
	
	void Update () {
		if(!LockScreen.getInstance().isLocking())
		if(Input.GetKeyDown(KeyCode.Escape)||Input.GetKeyDown(KeyCode.A))
			keyMonitor.getInstance().receiverKeyCode(KeyCode.Escape);
	}
}


public class keyMonitor{
	private static keyMonitor km=new keyMonitor();
	private GameObject currentReceiver;
	private keyMonitor (){
	}
	public static keyMonitor getInstance(){
		return km;
	}
	public void receiverKeyCode(KeyCode kc){
		// Nothing is sent when no receiver is set or the receiver has been destroyed.
		if(kc == KeyCode.Escape && currentReceiver)
			currentReceiver.SendMessage ("onKeyCode",kc);
	}

	public GameObject CurrentReceiver{
		get{
			return currentReceiver;
		}
		set{
			currentReceiver = value;
		}
	}
}
