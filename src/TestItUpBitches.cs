/*
 * On start, this logs a message, takes the ProcJam_IslGen_02 component from the assigned
 * GameObject and calls its BuildGrid, replacing any islandGen set in the Inspector.
 */
using UnityEngine;

public class TestItUpBitches : MonoBehaviour {
	
	public GameObject otherGammyShit;

	public ProcJam_IslGen_02 islandGen;

	// Use this for initialization
	void Start () {
		Debug.Log("this");
		islandGen = otherGammyShit.GetComponent<ProcJam_IslGen_02>();
		islandGen.BuildGrid();
	}
}
