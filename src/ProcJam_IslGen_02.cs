/*
 * Builds one island chunk from a randomly picked 30-digit height string, spawning a randomly
 * chosen block prefab for each non-zero digit and recording its instance-ID name and height in
 * cellChunkRDinf. BuildGrid makes ten passes of three digits. Before each pass it adds a small
 * angle to steve, and it swings that pass's blocks around the world origin by the running total,
 * so successive passes and successive calls step around a circle. It needs scene objects named
 * gridRoot and VariStore and the block prefab fields assigned. The lookup methods read the
 * recorded rows afterwards, with maxChunkRecord growing by one per build.
 */
using UnityEngine;
using System; 
using System.IO;//to gather text
using Gamelogic;
using Gamelogic.Grids;


public class ProcJam_IslGen_02 : GLMonoBehaviour
{
	public class cellInfo
	{	
		public string ID;
		public int heightCell;			//Creation of Z-Height
	}
	
	public class cellChunkRD 			//Cell Data to be stored after manipulation+ variable storage so it can used later
	{	
		public string ID;				//key to be recalled
		public int timeRaised;			//When the Cell was raised in order to control events + limit echo through generations
		public int Height;				//recall specified Z-Height
		public bool cellRaised;			//bool to whether this cell has already territory/data attached to it. overwriting key data
	}

	/// <summary>
	/// Running total of the angle in degrees. BuildGrid only adds to it, so each call continues
	/// from where the last one stopped.
	/// </summary>
	public float steve;
	public VariStore script;
	public GameObject cubeTest; 
	public GameObject block_00;
	public GameObject block_01;

	public GameObject block_02;
	public GameObject block_03;
	public GameObject block_04;
	public GameObject block_05;
	public GameObject block_06;
	public GameObject block_07;
	public GameObject block_08;
	public GameObject block_09;
	public GameObject block_10;
	public GameObject block_11;
	public GameObject block_12;
	public GameObject block_13;
	public GameObject block_14;
	public GameObject block_15;
	public GameObject block_16;
	public GameObject block_17;
	public GameObject block_18;
	public GameObject block_19;
	public GameObject block_20;
	public GameObject block_21;
	public GameObject block_22;
	public float rotationstep;

	public GameObject block_23;
	public GameObject block_24;
	public GameObject block_25;
	public GameObject mush_1;
	public GameObject mush_2;
	public GameObject mush_3;

	public float stepsize; 
	public int radius = 40;
	
	/// <summary>
	/// Row is the chunk number and column is the block counter, which starts at 1. Each block is
	/// named after its instance ID, the same string as its record's ID.
	/// </summary>
	public cellChunkRD [,] cellChunkRDinf = new cellChunkRD[10,200];	
	public int cellBlockIDCount =1;
	
	/// <summary>
	/// Upper row bound, inclusive, for the lookup loops. BuildGrid adds one per call.
	/// </summary>
	public float maxChunkRecord; // Set how many chunks are stored in memory will end at maxchunkRecord
	public int minChunkRecord = 0; //Start Chunkrecord number
	public int i;
	public int currentChunk = 1;
	public int updateICount;

	public int islandRaisedPart;


	private RectGrid<GameObject> grid;//Grid Creation
	private IMap3D<RectPoint> map; 

	


	public float getMaXchunk()
	{
		return maxChunkRecord;
		
	}
	public int getMiNchunk()
	{
		return minChunkRecord;
		
	}
	
	/// <summary>
	/// Searches rows minChunkRecord through maxChunkRecord and columns 0 through 100. The first
	/// record whose ID matches name returns its height, and the method returns 0 when none matches.
	/// </summary>
	public int getHeightCell (string name)
	{	int yMin = minChunkRecord;
		int xMin = 0;
		
		
		for (;yMin <= maxChunkRecord; yMin++)
		{
			for (xMin = 0;xMin <= 100; xMin++)
			{
				if (cellChunkRDinf[yMin,xMin] != null)
				{	

					if (cellChunkRDinf[yMin,xMin].ID == name)
					{
						return cellChunkRDinf[yMin,xMin].Height;
					}
				}
				
			}
		}
		
		
		
		return 0;
		
		
		
	}	
	
	/// <summary>
	/// Returns timeRaised of the record at row xCell, column yCell once that slot is non-null,
	/// otherwise 0. The surrounding loops repeat that same check.
	/// </summary>
	public int getTimeCell (int xCell, int yCell)
	{	int yMin = minChunkRecord;
		int xMin = 0;
		
		
		for (;yMin <= maxChunkRecord; yMin++)
		{
			for (xMin = 0;xMin <= 100; xMin++)
			{
				if (cellChunkRDinf[xCell,yCell] != null)
				{
					return cellChunkRDinf[xCell,yCell].timeRaised;
				}
				
			}
		}
		
		
		
		return 0;
		
		
		
	}
	

	/// <summary>
	/// Returns the ID of the record at row xCell, column yCell when that slot is non-null,
	/// otherwise an empty string.
	/// </summary>
	public string getNameCell (int xCell, int yCell)
	{	int yMin = minChunkRecord;
		int xMin = 0;
		
		
		for (;yMin <= maxChunkRecord; yMin++)
		{
			for (xMin = 0;xMin <= 100; xMin++)
			{
				if (cellChunkRDinf[xCell,yCell] != null)
				{
					return cellChunkRDinf[xCell,yCell].ID;
				}
			}
		}	
		
		
		
		return string.Empty;
		
	}
	
	
	
	/// <summary>
	/// Empty, so BuildGrid runs only when something else calls it.
	/// </summary>
	public void Start ()
	{
		
	}

	public void BuildGrid()
	{
		// Both Find calls need these exact object names. cubeTest is reused to hold the VariStore
		// object, replacing whatever the inspector assigned to it.
		GameObject Root = GameObject.Find ("gridRoot");
		cubeTest = GameObject.Find ("VariStore");
		script = cubeTest.GetComponent<VariStore>();
		script.clearspawnedCount ();

		// pullpos is the pass step. readChunkTimes goes 1, 2 and so on up to 11, giving ten
		// passes.
		int pullpos = 1;
		int readcoord = 0;
		int gobR =0;
		int xvar =1; //recordread Var
		int yvar = 3; //recordread var
		int ydist = 60;
		int readChunkTimes = 1;

		
		
		// One column by three rows, so each pass reads three digits, and ten passes read all 30
		// characters of a chunk string.
		grid = RectGrid<GameObject>.Rectangle(xvar, yvar);
		map = new RectMap(new Vector2(ydist, ydist)).To3DXZ();
		
		
		
		
		

		string digit;
		cellInfo[,] readingDMap = new cellInfo[xvar, yvar];
		// 0 to 8, since the int overload of Random.Range excludes its upper bound.
		int cellUse = UnityEngine.Random.Range (0, 9);
		string readRecord = chunkL (cellUse);
		cellBlockIDCount = 1;
		
		while (readChunkTimes != 11) {
			// The arc length stepsize over radius is passed through tan and converted to degrees.
			// For example, stepsize 2 and radius 40 give tan(0.05) ≈ 0.05004 rad, so about 2.87
			// degrees are added per pass.
			float dist = stepsize / radius;
			float PickR = Mathf.Tan (dist);
			float PickAngle = PickR * Mathf.Rad2Deg;		
			steve = steve + PickAngle;
			Debug.Log (steve);
		
			foreach (var p in grid) {
				readingDMap [p.X, p.Y] = new cellInfo ();
				digit = readRecord.Substring (readcoord, 1);
				readcoord += 1;
				readingDMap [p.X, p.Y].heightCell = int.Parse (digit);
				
				
			}
			// Before rotation, the blocks in one pass sit at x 300, 360 and 420, one ydist apart.
			int xG = 300;
			int yG = 90;
			

			foreach (var p in grid) {
				if (readingDMap [p.X, p.Y].heightCell >= 1) {
					// Digit 4 gives a height of 28. Zero digits spawn nothing and get no record.
					int zheight = readingDMap [p.X, p.Y].heightCell * 7;
				     	// Random.Range(1, 25) yields 1 to 24, which selects one of the block
				     	// fields.
				     	GameObject spawned = ThisThingIsDumb (UnityEngine.Random.Range (1, 25));

						// The block is placed in world space and then swung about the world origin
						// around the up axis by the running angle, which keeps its distance from
						// the origin.
						spawned = Instantiate (spawned, new Vector3((xG), (zheight), 0), Quaternion.identity);
	
						spawned.transform.RotateAround (new Vector3(0, 0, 0), Vector3.up, steve); 
						// The name equals the record's ID, which is how getHeightCell links a
						// scene object back to its record.
						spawned.name = spawned.GetInstanceID().ToString();
						// One call writes at most 30 columns of row currentChunk, within the 200
						// available.
						cellChunkRDinf[currentChunk,cellBlockIDCount] = new cellChunkRD();
						cellChunkRDinf[currentChunk,cellBlockIDCount].ID = spawned.GetInstanceID().ToString();
						cellChunkRDinf[currentChunk,cellBlockIDCount].Height = zheight;
			

				
				
						cellBlockIDCount++;
				}
				xG += ydist;
			
			}
			
			

			
					readChunkTimes += pullpos;
			
		}
		
		
		maxChunkRecord += 1;
		// Unparents every current child of gridRoot and leaves each one where it is in world
		// space.
		Root.transform.DetachChildren ();
		
		
		
	}

	/// <summary>
	/// Returns one of nine 30-digit height strings. The argument is replaced by a new random value
	/// from 1 to 9, so the caller's value does not decide which string is returned.
	/// </summary>
	public string chunkL (int x)
	{

		x= UnityEngine.Random.Range (1, 10);

		switch(x)
		{
		case 1:
			return "010022113124044055100101034010";
			
		case 2:
			return "001011100100021003344111110100";
		
		case 3:
			return "011011041001111022001041011002";
		case 4:
			return "120100301412113113100301401101";
		case 5:
			return "110201302204100105150004203012";
		case 6:
			return "011040130331000103000101301211";
		case 7:
			return "110110200211311100210010110010";
		case 8:
			return "110011220440050550050550441210";
		case 9:
			return "110153012110010115145055510100";
		default:
			return "020011210304145511213001510113 ";
		}

	}

	/// <summary>
	/// Sets the root's rotation to rotationstep times the given count as an absolute angle, not an
	/// increment. For example, step 0.86 with count 3 gives 2.58 degrees. The parameter
	/// maxChunkRecord hides the field of the same name.
	/// </summary>
	public void rotateCheck (int x, GameObject root, float rotationstep, int maxChunkRecord)
	{
		var stepR = rotationstep * maxChunkRecord;
	root.transform.rotation = Quaternion.Euler (new Vector3 (0, stepR, 0));
	Debug.Log (maxChunkRecord);
	Debug.Log (rotationstep);
	Debug.Log("Rotationstep: " + stepR);
	Debug.Log ("Rotation Succeeded");
		Debug.Log ("StepCount: " + x);

	}
	
	

	
	
	/// <summary>
	/// Maps a number to one of the block prefab fields. Any number outside 1 to 26 returns
	/// block_00.
	/// </summary>
	public GameObject ThisThingIsDumb(int x)
	{

		switch (x) {
		case 1:
			return block_00;
		case 2:
			return block_01;
		case 3:
			return block_02;
		case 4:
			return block_03;
		case 5:
			return block_04;
		case 6:
			return block_05;
		case 7:
			return block_06;
		case 8:
			return block_07;
		case 9:
			return block_08;
		case 10:
			return block_09;
		case 11:
			return block_11;
		case 12:
			return block_10;
		case 13:
			return block_12;
		case 14:
			return block_13;
		case 15:
			return block_14;
		case 16:
			return block_15;
		case 17:
			return block_16;
		case 18:
			return block_17;
		case 19:
			return block_18;
		case 20:
			return block_19;
		case 21:
			return block_20;
		case 22:
			return block_21;
		case 23:
			return block_22;
		case 24:
			return block_23;
		case 25:
			return block_24;
		case 26:
			return block_25;
default: 
			return block_00;
		}


	}


	
	
	
}
