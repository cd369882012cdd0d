using UnityEngine;

public class LockScreen{
	private static LockScreen ls=new LockScreen();
	private GameObject locker;
	private LockScreen(){
		// The lookup runs once, when the singleton is first used. A locker tagged later is never
		// found.
		locker=GameObject.FindGameObjectWithTag ("locker");
	}
	public static LockScreen getInstance(){
		return ls;
	}
	public void lockAll (){
		// The enabled collider blocks input across the whole screen.
		if(locker!=null)
			locker.GetComponent<BoxCollider>().enabled=true;
	}
	public void unlockAll(){
		if(locker != null)
			locker.GetComponent<BoxCollider>().enabled=false;
	}
	public bool isLocking(){
		// Without a locker the screen is never locked. The locker needs its BoxCollider.
		if(locker!=null && locker.GetComponent<BoxCollider>().enabled==true)
			return true;
		return false;
	}
}
