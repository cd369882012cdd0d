/*
 * Singleton that shows or hides the mesh renderer of the object tagged "masker", looked up once
 * when the singleton is created.
 */
using UnityEngine;


public class PanelMask{
	private static PanelMask pm=new PanelMask ();
	
	private GameObject masker;
	private PanelMask (){
		masker = GameObject.FindGameObjectWithTag ("masker");
	}
	public static PanelMask getInstance(){
		return pm;
	}
	public void maskAll (){
		// Does nothing when no masker was found.
		if(masker != null)
			masker.GetComponent<MeshRenderer>().enabled = true;
	}
	public void unMaskAll(){
		if(masker != null)
			masker.GetComponent<MeshRenderer>().enabled = false;
	}
}
