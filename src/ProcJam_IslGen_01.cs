/*
 * Reads island heights from a text file of single digits and spawns a copy of cubeTest under
 * gridRoot for each non-zero digit, recording each copy's instance-ID name and height in
 * cellChunkRDinf. Start calls BuildGrid, which reads eight passes of four digits, raises each cube
 * thirty units per digit step, and turns gridRoot a little further around its vertical axis after
 * each pass. The lookup methods then search the recorded rows from minChunkRecord to
 * maxChunkRecord, so BuildGrid must run before they can find anything.
 */
using UnityEngine;
using System;
using System.IO;//to gather text
using Gamelogic;
using Gamelogic.Grids;


public class ProcJam_IslGen_01 : GLMonoBehaviour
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

	public GameObject cubeTest;
	public GameObject gridRoot;
	public double stepsize = 0.6; 
	public int radius = 40;
	public int stepcount = 1;
	public string islandFile = @"C:\Users\User\Desktop\islandGen\IslandBorn.txt";

	/// <summary>
	/// Row is the chunk number and column is the block counter. BuildGrid writes row currentChunk
	/// starting at column 1, and one call fills at most 32 columns (8 passes of 4 cells).
	/// </summary>
	public cellChunkRD [,] cellChunkRDinf = new cellChunkRD[10,100];	
	public int cellBlockIDCount =1;

	/// <summary>
	/// Static, so every instance of this component shares it. Each BuildGrid call adds one, and the
	/// lookups treat it as the last row to scan, inclusive.
	/// </summary>
	static public int maxChunkRecord = 0; // Set how many chunks are stored in memory will end at maxchunkRecord
	static public int minChunkRecord; //Start Chunkrecord number
	public int i;
	public int currentChunk = 1;
	public static int updateICount;

	public int islandRaisedPart;


	private RectGrid<GameObject> grid;//Grid Creation
	private IMap3D<RectPoint> map; 




	public int getMaXchunk()
	{
		return maxChunkRecord;

	}
	public int getMiNchunk()
	{
		return minChunkRecord;

	}

	/// <summary>
	/// Scans rows minChunkRecord through maxChunkRecord and columns 0 to 99 and returns the stored
	/// height of the first record whose ID matches name, or 0 when none matches. After one
	/// BuildGrid, maxChunkRecord is 1, so row 1 (currentChunk) is searched.
	/// </summary>
	public int getHeightCell (string name)
	{	int yMin = minChunkRecord;
		int xMin = 0;


		for (;yMin <= maxChunkRecord; yMin++)
		{
			for (xMin = 0;xMin < 100; xMin++)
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
	/// Returns timeRaised of the record at row xCell, column yCell as soon as that slot is
	/// non-null, or 0 when it is empty. The loops only repeat that one check, and an index outside
	/// 10 by 100 throws.
	/// </summary>
	public int getTimeCell (int xCell, int yCell)
	{	int yMin = minChunkRecord;
		int xMin = 0;


		for (;yMin <= maxChunkRecord; yMin++)
		{
			for (xMin = 0;xMin < 100; xMin++)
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
	/// otherwise an empty string. Indexes outside 10 by 100 throw.
	/// </summary>
	public string getNameCell (int xCell, int yCell)
	{	int yMin = minChunkRecord;
		int xMin = 0;


		for (;yMin <= maxChunkRecord; yMin++)
		{
			for (xMin = 0;xMin < 100; xMin++)
			{
				if (cellChunkRDinf[xCell,yCell] != null)
				{
				return cellChunkRDinf[xCell,yCell].ID;
				}
			}
		}	
		
		
		
		return string.Empty;
		
	}
	






	public void Start ()
	{
		BuildGrid ();


	}

	public void BuildGrid()
	{
		
		// Position of the next character in the file. It advances by one per cell and is not reset
		// between passes, so the eight passes read characters 0 to 31 in order.
		int readcoord = 0;
		int gobR =0;
		int xvar =1; //recordread Var
		int yvar = 4; //recordread var
		int gobR2 = 70;//distance between grid objects 
		int readMapValues = 0;
		
		
		// One column by four rows, so each pass reads four digits.
		grid = RectGrid<GameObject>.Rectangle(xvar, yvar);
		map = new RectMap(new Vector2(gobR2, gobR2)).To3DXZ();

		
		
		
		
		string digit;
		cellInfo[,] readingDMap = new cellInfo[xvar, yvar];
		// The whole file is read at once. Fewer than 32 characters, or a non-digit among them,
		// makes Substring or int.Parse throw partway through the build, after some cubes already
		// exist.
		String readRecord = System.IO.File.ReadAllText(islandFile);

		cellBlockIDCount = 1;

		// Eight passes, counted by readMapValues.
		while (readMapValues != 8) {

							foreach (var p in grid) {
									readingDMap [p.X, p.Y] = new cellInfo ();
									digit = readRecord.Substring (readcoord, 1);
									readcoord += 1;
									readingDMap [p.X, p.Y].heightCell = int.Parse (digit);


							}
							// Cubes in one pass are offset along x at 380, 470, 560 and 650,
							// whether or not each cell spawns a cube.
							int xG = 380;
							int yG = 90;
				

							foreach (var p in grid) {
									if (readingDMap [p.X, p.Y].heightCell >= 1) {
											// Digit 3 gives a height of 90. Zero digits spawn
											// nothing and get no record.
											int zheight = readingDMap [p.X, p.Y].heightCell * 30;
											GameObject prefab = cubeTest;
											prefab = Instantiate (prefab);
											// Naming the cube after its instance ID makes its name
											// equal to its record's ID, which is what lets
											// getHeightCell and the GameObject.Find in raiseBlock
											// connect a scene object to its record.
											prefab.name = prefab.GetInstanceID().ToString();
											
											cellChunkRDinf[currentChunk,cellBlockIDCount] = new cellChunkRD();
											
											cellChunkRDinf[currentChunk,cellBlockIDCount].ID = prefab.GetInstanceID().ToString();
											cellChunkRDinf[currentChunk,cellBlockIDCount].Height = zheight;
											
										

											prefab.transform.parent = gridRoot.transform;
											// The cube starts at gridRoot's own local position,
											// and Translate then moves it along the cube's own
											// axes.
											prefab.transform.localPosition = gridRoot.transform.localPosition;
											prefab.transform.Translate ((xG), (zheight), (gobR));
											cellBlockIDCount ++;

									}
									xG += 90;
									yG += 90;
				
							}


							// With radius 40 and stepsize 0.6, the circumference is about 251.3,
							// giving about 418.9 steps and about 0.859 degrees per step.
							// rotationstep is that value times stepcount, so pass 1 sets gridRoot
							// to about 0.86 degrees and pass 2 to about 1.72. The rotation is
							// absolute, and because the cubes are children of gridRoot, cubes
							// already spawned turn with it.
							float circumference = (radius*2) * Mathf.PI;
							float stepcountRad = circumference / (float)stepsize;
							float StepAngles = 360/stepcountRad;
							float rotationstep = StepAngles * stepcount;
							gridRoot.transform.rotation = Quaternion.Euler (new Vector3 (0, rotationstep, 0));

							stepcount = stepcount + 1;


							readMapValues = readMapValues + 1;
				}


			
		// Extends the lookup range by one row per completed build.
		maxChunkRecord += 1;
	


	}


	
	/// <summary>
	/// Moves the object named ID upward by Time.deltaTime per iteration until its world y reaches
	/// height + 300. The loop runs inside a single frame, so deltaTime stays fixed while it runs. A
	/// name that GameObject.Find cannot resolve leaves block null, and the first Translate throws.
	/// </summary>
	public void raiseBlock (string ID, int height)
	{
	
	GameObject block;
	block = GameObject.Find (ID);
		float timeQ = 0;

			while(timeQ < height+300)
	{
		block.transform.Translate (Vector3.up * Time.deltaTime);
		timeQ = block.transform.position.y;
		
		
	}	
		
		
		
		
	}
	
	
	
	
}
