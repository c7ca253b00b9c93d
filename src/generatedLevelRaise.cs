using UnityEngine;

public class generatedLevelRaise : MonoBehaviour
{
	
	/// <summary>
	/// Looks up by ID each block recorded in chunk currentChunk, indices 1 to cellBlockIDCount - 1.
	/// </summary>
	public void raiseGeneratedBlocks(){
		int jumper = 1;
		
		ProcJam_IslGen_02 worldGridscriptView = GetComponent<ProcJam_IslGen_02>();
		
		for(; jumper < worldGridscriptView.cellBlockIDCount; jumper++){
			string generatedCubeNames = worldGridscriptView.cellChunkRDinf[worldGridscriptView.currentChunk, jumper].ID.ToString();
			GameObject entityRaiseer = GameObject.Find(generatedCubeNames);
		}
	}
}
