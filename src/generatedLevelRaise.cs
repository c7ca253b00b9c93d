using UnityEngine;

public class generatedLevelRaise : MonoBehaviour
{
	
	/// <summary>
	/// Looks up blocks by ID in the chunk after currentChunk, for indices 0 to 200 inclusive.
	/// </summary>
	public void raiseGeneratedBlocks(){
		int jumper = 0;
		
		ProcJam_IslGen_02 worldGridscriptView = GetComponent<ProcJam_IslGen_02>();
		
		// The array's second dimension must hold at least 201 entries or this indexing throws.
		for(; jumper <= 200; jumper++){
			string generatedCubeNames = worldGridscriptView.cellChunkRDinf[worldGridscriptView.currentChunk + 1, jumper].ID.ToString();
			GameObject entityRaiseer = GameObject.Find(generatedCubeNames);
		}
	}
}
