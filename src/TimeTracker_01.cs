/*
 * On start, this finds the GameObject named RectWorld, stores its ProcJam_IslGen_02 component in
 * script and calls BuildGrid on it.
 */
using UnityEngine;

public class TimeTracker_01 : MonoBehaviour {
	
	public ProcJam_IslGen_02 script;
	// Use this for initialization
	public void Start () {

		GameObject island = GameObject.Find("RectWorld");
		script = island.GetComponent<ProcJam_IslGen_02> ();

		script.BuildGrid ();
	}
}
