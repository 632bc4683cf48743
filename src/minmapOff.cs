using UnityEngine;

public class minmapOff : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
		// Needs a bl_MiniMapItem on this same GameObject, or Start throws.
		GetComponent<bl_MiniMapItem>().enabled =  false;


	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
