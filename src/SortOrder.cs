using UnityEngine;

public class SortOrder : MonoBehaviour {

	public int sortOrder;
	// Use this for initialization
	void Start () {
		// Applied once, at start. Later edits to sortOrder have no effect.
		this.GetComponent<ParticleRenderer>().sortingOrder = sortOrder;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
