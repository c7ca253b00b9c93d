using Gamelogic.Grids;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds a 50 by 30 landscape in one pass. It carves paths between seed points, raises square
/// patches around each seed, picks a tile type and rotation from neighbour heights, then places one
/// prefab per raised cell.
/// </summary>
public class RectWorld_Edits13 : GLMonoBehaviour
{
	// Prefabs that get used for the different grid tiles
	public GameObject blockPrefab;
	public GameObject blockPrefab2;
	public GameObject blockPrefab3;
	public GameObject blockPrefab4;
	public GameObject blockPrefab5;
	public GameObject blockPrefab6;
	public GameObject blockPrefab7;
	public GameObject blockPrefab8;
	public GameObject blockPrefab9;


	// The game objects that get put into the grid.
	public GameObject gridRoot;

	//Decalring the main rectangular grid
	private RectGrid<GameObject> grid; 

	//Decalring the main 3d Map for the rectangular grid
	private IMap3D<RectPoint> map; 


	/// <summary>
	/// Per-cell state for RectWorld_Edits13. Only terrainheight, terraintype, onPath, onOtherPath
	/// and rotation are written in BuildGrid; onPath and onOtherPath are never read back here.
	/// </summary>
	public class CellInformation
	{
		//Per cell

		public int cellX;

		public int cellY;

		public bool onPath;

		public int classType;

		public bool end;

		public bool onOtherPath;

		public int terraintype;

		public bool needsLadder;

		/// <summary>
		/// Degrees about the Y axis, always one of 0, 90, 180 or 270. Stays 0 unless one of the
		/// edge cases below sets it.
		/// </summary>
		public int rotation; //Rotation of the tile

		public int terrainheight; //Height of the landscape

		
		public int TerrainType
		{
			get
			{
				return terraintype;
			}

			set
			{
				terraintype = value;
			}
		}

		public int TerrainHeight
		{
			get
			{
				return terrainheight;
			}

			set
			{
				terrainheight = value;
			}
		}

	}
	
	/// <summary>
	/// Not used by BuildGrid.
	/// </summary>
	public class ChunkInformation
	{
		//Per Chunk

		public int x;

		public int y;
		
		public int Height; //Height of the landscape
	}

	//Run the meat of the game
	public void Start()
	{
		//Start the rectangular grid
		BuildGrid();
	}

	//Build the Grid of the game
	private void BuildGrid()
	{
		//Setting up the general statistics of the game
		//Setting up information for arrays etc.
		int IndexA = 0; //Index for arrays, and dictionaries where everything looks the same
		// Overwritten per cell just before each block is rotated, so this starting value is never
		// applied.
		float ResultantRotation = 90; //The rotation that the landscape changes

		//Grid size in squares
		int gridWidthInSquares = 50;
		int gridHeightInSquares = 30;

		//Gap between grids spots in terms of quantityity
		int GapBetweenGridPoints = 7; 
		
		//Chunk size
		int chunkSize = 30;
		
		//Chunk dimensions
		int chunkNumberX = 3; //How many chunks wide in the world
		int chunkNumberY = 2; //How many chunks height in the world
		// Half-width of the box a bump centre may fall in around a seed. A seed at x gets centres
		// in x-7 to x+6, because Random.Range excludes its upper int bound.
		int randomCreationRadius = 7;
		
		// Radius of the square around each cell. The path loop uses a 3 by 3 box; the bump loop
		// adds 1 more, so each bump raises a 5 by 5 box.
		int footprint = 1;
		
		//End setting up general statistcs
		
		/*************************************************************BLOCK PREFABS*********************/
		/*************************************************************IN GENERAL************************/

		//Setting up the block prefabs in General, depending on what numbers we put above.
		GameObject tempgameobjectblockprefab = blockPrefab;
		GameObject tempgameobjectblockprefab2 = blockPrefab2;
		GameObject tempgameobjectblockprefab3 = blockPrefab3;
		GameObject tempgameobjectblockprefab4 = blockPrefab4;
		GameObject tempgameobjectblockprefab5 = blockPrefab5;
		GameObject tempgameobjectblockprefab6 = blockPrefab6;
		GameObject tempgameobjectblockprefab7 = blockPrefab7;
		GameObject tempgameobjectblockprefab8 = blockPrefab8;
		GameObject tempgameobjectblockprefab9 = blockPrefab9;
		
		//Add a rectangular grid to the grid within in the editor.
		grid = RectGrid<GameObject>.Rectangle(gridWidthInSquares, gridHeightInSquares);
		
		//Defines Rectangular Grid Map: Maps Grid Spot to a grid location in the world
		map = new RectMap(new Vector2 (chunkSize, chunkSize)).To3DXZ();
		
		
		//Arrays
		CellInformation[,] CellInfoArray = new CellInformation[gridWidthInSquares, gridHeightInSquares]; //A grid that stores the information

		//Call each collection in the grid collection CellInformation with no information, (called 'The Sneek')
		int indexer = 0;
		foreach (RectPoint p in grid)
		{
			//Main Grid for Holding Cell infomation (i.g. what terrain, what is it's height etc.) per cell
			CellInfoArray[p.X, p.Y] = new CellInformation(); //For that point p in each column of the 2D area leting the editor know it's a cell (Since it's a custom class)

			CellInfoArray[p.X, p.Y].terrainheight = 0;

			CellInfoArray[p.X, p.Y].onPath = false;
			CellInfoArray[p.X, p.Y].end = false;
			CellInfoArray[p.X, p.Y].onOtherPath = false;
			CellInfoArray[p.X, p.Y].needsLadder = false;
			indexer++;
		}
		
		//Setup Random Seed Locations
		int[] SeedX = new int[chunkNumberX *10]; //How many chunks in the x, multiplied by ten to be safe?
		indexer = 0;
		int doDebugStuff = 10;
		for(int x = 0; x < chunkNumberX; x++) //For each chunk in x, give one chunk a seedX coordinate.
		{
			// Right edge of each chunk, not its centre. With 50 and 3: 16, 32, 48 (integer
			// division drops the remainder).
			SeedX[indexer] = (gridWidthInSquares/chunkNumberX)*(indexer+1); //find the center of the chunk
			if(doDebugStuff == 10) //If it's ten...
			{
				Debug.Log("THIS MESSAGE NEEDS TO BE READ: " +SeedX[indexer]);
				doDebugStuff = 1000;
			}
			indexer++;
		}
		
		//Setup Random Y Seed Locations
		int[] SeedY = new int[chunkNumberY *10]; //How many chunks in the y, multiplied by ten to be safe?
		indexer = 0;
		for(int y = 0; y < chunkNumberY; y++) //For each chunk in y, give one chunk a seedY coordinate.
		{
			// With 30 and 2: 15 and 30, the upper edge of each horizontal band.
			SeedY[indexer] = (gridHeightInSquares/chunkNumberY)*(indexer+1); //find the center of the chunk
			indexer++;
		}
		
		//Go through the seed sets of x and y


		indexer = 0; //Resent indexer
		int seedchunkloop2 = 0;
		int doActions = 0;
		// The first path starts at the middle of the left edge. Each later path starts from the
		// previous seed, so the paths chain from chunk to chunk.
		RectPoint prevpoint = new RectPoint(0, gridHeightInSquares/2);
		// doActions picks the X seed and seedchunkloop2 the Y seed.
		for(int x=0; x<chunkNumberX; x++) //For the x chunk number
		{
			seedchunkloop2 = 0; //reset loop 2
			for(int y=0; y<chunkNumberY; y++) //For the y chunk number
			{
				//Find a new point from the seed and the chunk size
				
				//Get the seed itself
				int xPoint = Random.Range(SeedX[doActions]-(gridWidthInSquares/chunkNumberX)+GapBetweenGridPoints, (SeedX[doActions]-GapBetweenGridPoints)); 
				// Band 0 gives Range(0+7, 15-7) = Range(7, 8), so y is always 7; band 1 gives
				// Range(22, 23), so y is always 22.
				int yPoint = Random.Range(SeedY[seedchunkloop2]-(gridHeightInSquares/chunkNumberY)+GapBetweenGridPoints, (SeedY[seedchunkloop2]-GapBetweenGridPoints));
				RectPoint Seed = new RectPoint(xPoint, yPoint);


				// This IEnumarable contains the path found!
				//Function from gamelogic's trigrid, the second is the start and the third is the goal, ugh it's so confusing, even used for hexgrids.
				var path = Algorithms.AStar(grid, prevpoint, Seed);
				
				//Go through the IEnumerable of the positions with a foreach loop.
				IndexA = 0;
				int CountDen = 0;
				foreach (RectPoint p in path)
				{
					int helper = 0;
					
					//AWESOME!! We can do terrain things here as well!
					CellInfoArray[p.X, p.Y].TerrainType = 1;
					CellInfoArray[p.X, p.Y].onPath = true; //Search Through the cells and make them on the path.

			
					// For every path cell this scans the whole 1500-cell grid, and each cell draws
					// a random number. A path of n cells therefore costs n times 1500 draws.
					foreach (RectPoint os in grid)
					{
						bool inSquare = false;

						int xPointSelf = os.X;
						int yPointSelf = os.Y;
						bool doPlace = false;

						int RandomInt = Random.Range(0, 150000);

						
						// Chance is 10 in 150000 per cell per path step. Each hit traces a
						// vertical path from that cell to the seed's row and flags it onOtherPath.
						if(RandomInt < 10)
						{
							doPlace = true;
							CountDen++;
						}
						
						//FOV Code
						int xPointTo = p.X;
						int yPointTo = p.Y;
						// The inSquare set here is never read; only the bump loop uses its own.
						if(xPointSelf <= xPointTo+footprint && xPointSelf >= xPointTo-footprint && yPointSelf <= yPointTo+footprint && yPointSelf >= yPointTo-footprint)
						{
							inSquare = true;
						}
						//Inner vs outer square
						
						//inSquare = Square inner if < 2 away from current square.
						
						if(doPlace) //If the bool is true...
						{
							//Look for the path in the point itself
							RectPoint Seedlook = new RectPoint(os.X, os.Y);

							RectPoint Goal = new RectPoint(os.X, yPoint);
							var pathform = Algorithms.AStar(grid, Seedlook, Goal);


							foreach (RectPoint _p in pathform)
							{
								CellInfoArray[_p.X, _p.Y].onOtherPath = true;
							}
						}
						helper++;
					}
					
					IndexA++;
				}
				prevpoint = Seed;

				//Make it Random Size!
				for(int i=0; i<25; i++)
				{
					IndexA = 0;


					int RandomInt1 = Random.Range(xPoint-randomCreationRadius, xPoint+randomCreationRadius);
					int RandomInt2 = Random.Range(yPoint-randomCreationRadius, yPoint+randomCreationRadius);

					RectPoint MidPoint = new RectPoint(RandomInt1, RandomInt2);

					foreach (RectPoint os in grid)
					{
						bool inSquare = false;

						int xPointSelf = os.X;
						int yPointSelf = os.Y;
						
						//inSquare = Square inner if < 2 away from current square.
						int xPointTo = MidPoint.X;
						int yPointTo = MidPoint.Y;
						// Only cells inside the grid match, so a centre near the border raises a
						// clipped box.
						if(xPointSelf <= xPointTo+footprint+1 && xPointSelf >= xPointTo-footprint-1 && yPointSelf <= yPointTo+footprint+1 && yPointSelf >= yPointTo-footprint-1)
						{
							inSquare = true;
						}
						
						if(inSquare)
						{
							// Heights only ever grow from 0. A cell never hit keeps 0 and gets no
							// block below.
							CellInfoArray[os.X, os.Y].terrainheight++; 
							
							
						}
						
						IndexA++;
					}
				}
				//Increment Landscape Text
				seedchunkloop2++;
			}
			doActions++;
		}


		//Loops for every single rect that makes up the world.
		IndexA = 0;
		// Classifies each cell by which in-grid neighbours share its exact height. Letters are
		// always appended in the order W, S, E, N, so the case strings must keep that order; "NW"
		// would never match.
		foreach (RectPoint sos in grid)
		{
			int xPointSelf = sos.X;
			int yPointSelf = sos.Y;

			//The surrounding block type
			string EDGE = string.Empty;

			//For checking if all of the edges are there
			int edgecounter = 0;


			//Suuuper super long else if statement

			//Checks for the terrain height of surrounding cells, mins first
			if(xPointSelf-1 >=0)
			{
				// edgecounter is counted but never read.
				edgecounter++;
				if(CellInfoArray[xPointSelf-1, yPointSelf].terrainheight == CellInfoArray[xPointSelf, yPointSelf].terrainheight)
				{
					EDGE += "W";
				}
			}
			if(yPointSelf-1 >=0)
			{
				edgecounter++;
				if(CellInfoArray[xPointSelf, yPointSelf-1].terrainheight == CellInfoArray[xPointSelf, yPointSelf].terrainheight)
				{
					EDGE += "S";
				}
			}
			//Checks for the terrain height of surrounding cells, maxes
			if(xPointSelf+1 <=gridWidthInSquares-1)
			{
				edgecounter++;
				if(CellInfoArray[xPointSelf+1, yPointSelf].terrainheight == CellInfoArray[xPointSelf, yPointSelf].terrainheight)
				{
					EDGE += "E";
				}
			}
			if(yPointSelf+1 <=gridHeightInSquares-1)
			{
				edgecounter++;
				if(CellInfoArray[xPointSelf, yPointSelf+1].terrainheight == CellInfoArray[xPointSelf, yPointSelf].terrainheight)
				{
					EDGE += "N";
				}
			}



			//Do stuff starting here.

			//Do the combanation part of the thing!
			string ResultantEDGEAdditive = string.Empty;

			//Big switch for each string type possibility.
			switch(EDGE)
			{
			// No neighbour at the same height.
			case (""):
				CellInfoArray[xPointSelf, yPointSelf].terraintype = 8; //Corner Rim
				break;

			case ("WSEN"): //Four sides surrounded.
				CellInfoArray[xPointSelf,yPointSelf].terraintype = 9; //Corner Base
				break;

			// Exactly one neighbour matches, so rotation keeps whatever it had.
			case ("W"): //Opposite sides care.
			case ("S"):
			case ("E"):
			case ("N"):
				CellInfoArray[xPointSelf,yPointSelf].terraintype = 7;
				break;

			// Two-letter cases check the two non-matching sides for higher ground. Both higher
			// gives type 9, one higher gives type 4, and neither gives the default edge piece.
			// Each side maps to its own rotation.
			case ("WS"): //Corner Rim
				// Bounds checks guard the array; an off-grid side counts as not higher.
				if(yPointSelf+1 <=gridHeightInSquares-1)
				{
					if(CellInfoArray[xPointSelf, yPointSelf+1].terrainheight > CellInfoArray[xPointSelf, yPointSelf].terrainheight)
					{
						ResultantEDGEAdditive += "N";
					}
				}
				if(xPointSelf+1 <=gridWidthInSquares-1)
				{
					if(CellInfoArray[xPointSelf + 1, yPointSelf].terrainheight > CellInfoArray[xPointSelf, yPointSelf].terrainheight)
					{
						ResultantEDGEAdditive += "E";
					}
				}
				switch(ResultantEDGEAdditive)
				{
				case ("N"): //To the up is the higher landscape
					CellInfoArray[xPointSelf, yPointSelf].terraintype = 4;
					CellInfoArray[sos.X, sos.Y].rotation = 90;
					// Clearing is needed because the string is declared once per cell; every
					// branch empties it before the next case reads it.
					ResultantEDGEAdditive = string.Empty;
					break;
					
				case ("E"): //To the right is the higher landscape
					CellInfoArray[xPointSelf, yPointSelf].terraintype = 4;
					CellInfoArray[sos.X, sos.Y].rotation = 0;
					ResultantEDGEAdditive = string.Empty;
					break;
				case ("NE"): //Then we just take out this chunk!! Perfect!
					CellInfoArray[xPointSelf, yPointSelf].terraintype = 9;
					ResultantEDGEAdditive = string.Empty;
					break;
				default:
					CellInfoArray[xPointSelf, yPointSelf].terraintype = 2; //Basic Edge
					CellInfoArray[sos.X, sos.Y].rotation = 0;
					ResultantEDGEAdditive = string.Empty;
					break;
				}
				break;
				
				case ("EN"): //Corner Rim
				if(xPointSelf-1 >=0)
				{
					if(CellInfoArray[xPointSelf -1, yPointSelf].terrainheight > CellInfoArray[xPointSelf, yPointSelf].terrainheight)
					{
						ResultantEDGEAdditive += "W";
					}
				}
				if(yPointSelf-1 >=0)
				{
					if(CellInfoArray[xPointSelf, yPointSelf -1].terrainheight > CellInfoArray[xPointSelf, yPointSelf].terrainheight)
					{
						ResultantEDGEAdditive += "S";
					}
				}
				switch(ResultantEDGEAdditive)
				{
				case ("W"): //To the up is the higher landscape
					CellInfoArray[xPointSelf, yPointSelf].terraintype = 4;
					CellInfoArray[sos.X, sos.Y].rotation = 180;
					ResultantEDGEAdditive = string.Empty;
					break;
					
				case ("S"): //To the right is the higher landscape
					CellInfoArray[xPointSelf, yPointSelf].terraintype = 4;
					CellInfoArray[sos.X, sos.Y].rotation = 270;
					ResultantEDGEAdditive = string.Empty;
					break;
				case ("WS"): //Then we just take out this chunk!! Perfect!
					CellInfoArray[xPointSelf, yPointSelf].terraintype = 9;
					ResultantEDGEAdditive = string.Empty;
					break;
				default:
					CellInfoArray[xPointSelf, yPointSelf].terraintype = 2; //Basic Edge
					CellInfoArray[sos.X, sos.Y].rotation = 180;
					ResultantEDGEAdditive = string.Empty;
					break;
				}
				break;

			case ("SE"): //Corner Rim
				if(xPointSelf-1 >=0)
				{
					if(CellInfoArray[xPointSelf -1, yPointSelf].terrainheight > CellInfoArray[xPointSelf, yPointSelf].terrainheight)
					{
						ResultantEDGEAdditive += "W";
					}
				}
				if(yPointSelf+1 <=gridHeightInSquares-1)
				{
					if(CellInfoArray[xPointSelf, yPointSelf +1].terrainheight > CellInfoArray[xPointSelf, yPointSelf].terrainheight)
					{
						ResultantEDGEAdditive += "N";
					}
				}
				switch(ResultantEDGEAdditive)
				{
				case ("W"): //To the up is the higher landscape
					CellInfoArray[xPointSelf, yPointSelf].terraintype = 4;
					CellInfoArray[sos.X, sos.Y].rotation = 0;
					ResultantEDGEAdditive = string.Empty;
					break;
					
				case ("N"): //To the right is the higher landscape
					CellInfoArray[xPointSelf, yPointSelf].terraintype = 4;
					CellInfoArray[sos.X, sos.Y].rotation = 270;
					ResultantEDGEAdditive = string.Empty;
					break;
				case ("WN"): //Then we just take out this chunk!! Perfect!
					CellInfoArray[xPointSelf, yPointSelf].terraintype = 9;
					ResultantEDGEAdditive = string.Empty;
					break;
				default:
					CellInfoArray[xPointSelf, yPointSelf].terraintype = 2; //Basic Edge
					CellInfoArray[sos.X, sos.Y].rotation = 270;
					ResultantEDGEAdditive = string.Empty;
					break;
				}
				break;

			case ("WN"): //Corner Rim
				if(yPointSelf-1 >=0)
				{
					if(CellInfoArray[xPointSelf, yPointSelf - 1].terrainheight > CellInfoArray[xPointSelf, yPointSelf].terrainheight)
					{
						ResultantEDGEAdditive += "S";
					}
				}
				if(xPointSelf+1 <=gridWidthInSquares-1)
				{
					if(CellInfoArray[xPointSelf + 1, yPointSelf].terrainheight > CellInfoArray[xPointSelf, yPointSelf].terrainheight)
					{
						ResultantEDGEAdditive += "E";
					}
				}
				switch(ResultantEDGEAdditive)
				{
				case ("S"): //To the up is the higher landscape
					CellInfoArray[xPointSelf, yPointSelf].terraintype = 4;
					CellInfoArray[sos.X, sos.Y].rotation = 90;
					ResultantEDGEAdditive = string.Empty;
					break;
					
				case ("E"): //To the right is the higher landscape
					CellInfoArray[xPointSelf, yPointSelf].terraintype = 4;
					CellInfoArray[sos.X, sos.Y].rotation = 180;
					ResultantEDGEAdditive = string.Empty;
					break;
				case ("SE"): //Then we just take out this chunk!! Perfect!
					CellInfoArray[xPointSelf, yPointSelf].terraintype = 9;
					ResultantEDGEAdditive = string.Empty;
					break;
				default:
					CellInfoArray[xPointSelf, yPointSelf].terraintype = 2; //Basic Edge
					CellInfoArray[sos.X, sos.Y].rotation = 90;
					ResultantEDGEAdditive = string.Empty;
					break;
				}
				break;

				// Opposite sides match here, so the default uses type 5 instead of 2.
				case ("SN"): //Corner Rim
				if(xPointSelf-1 >=0)
				{
					if(CellInfoArray[xPointSelf -1, yPointSelf].terrainheight > CellInfoArray[xPointSelf, yPointSelf].terrainheight)
					{
						ResultantEDGEAdditive += "W";
					}
				}
				if(xPointSelf+1 <=gridWidthInSquares-1)
				{
					if(CellInfoArray[xPointSelf +1, yPointSelf].terrainheight > CellInfoArray[xPointSelf, yPointSelf].terrainheight)
					{
						ResultantEDGEAdditive += "E";
					}
				}
				switch(ResultantEDGEAdditive)
				{
				case ("W"): //To the up is the higher landscape
					CellInfoArray[xPointSelf, yPointSelf].terraintype = 4;
					CellInfoArray[sos.X, sos.Y].rotation = 90;
					ResultantEDGEAdditive = string.Empty;
					break;
					
				case ("E"): //To the right is the higher landscape
					CellInfoArray[xPointSelf, yPointSelf].terraintype = 4;
					CellInfoArray[sos.X, sos.Y].rotation = 270;
					ResultantEDGEAdditive = string.Empty;
					break;
				case ("WE"): //Then we just take out this chunk!! Perfect!
					CellInfoArray[xPointSelf, yPointSelf].terraintype = 9;
					ResultantEDGEAdditive = string.Empty;
					break;
				default:
					CellInfoArray[xPointSelf, yPointSelf].terraintype = 5; //Basic Edge
					CellInfoArray[sos.X, sos.Y].rotation = 0;
					ResultantEDGEAdditive = string.Empty;
					break;
				}
				break;

			case ("WE"): //Corner Rim
				if(yPointSelf-1 >=0)
				{
					if(CellInfoArray[xPointSelf, yPointSelf -1].terrainheight > CellInfoArray[xPointSelf, yPointSelf].terrainheight)
					{
						ResultantEDGEAdditive += "S";
					}
				}
				if(yPointSelf+1 <=gridHeightInSquares-1)
				{
					if(CellInfoArray[xPointSelf, yPointSelf +1].terrainheight > CellInfoArray[xPointSelf, yPointSelf].terrainheight)
					{
						ResultantEDGEAdditive += "N";
					}
				}
				switch(ResultantEDGEAdditive)
				{
				case ("S"): //To the up is the higher landscape
					CellInfoArray[xPointSelf, yPointSelf].terraintype = 4;
					CellInfoArray[sos.X, sos.Y].rotation = 0;
					ResultantEDGEAdditive = string.Empty;
					break;
					
				case ("N"): //To the right is the higher landscape
					CellInfoArray[xPointSelf, yPointSelf].terraintype = 4;
					CellInfoArray[sos.X, sos.Y].rotation = 180;
					ResultantEDGEAdditive = string.Empty;
					break;
				case ("SN"): //Then we just take out this chunk!! Perfect!
					CellInfoArray[xPointSelf, yPointSelf].terraintype = 9;
					ResultantEDGEAdditive = string.Empty;
					break;
				default:
					CellInfoArray[xPointSelf, yPointSelf].terraintype = 5; //Basic Edge
					CellInfoArray[sos.X, sos.Y].rotation = 90;
					ResultantEDGEAdditive = string.Empty;
					break;
				}
				break;
			// Three matches: only the one missing side is checked. Higher there gives type 9;
			// otherwise, or on the grid border, type 4 with a fixed rotation.
			case ("WSE"): //Straight Path
				if(yPointSelf+1 <=gridHeightInSquares-1)
				{
					if(CellInfoArray[xPointSelf, yPointSelf+1].terrainheight > CellInfoArray[xPointSelf, yPointSelf].terrainheight)  //Check only rightside.
					{
						CellInfoArray[xPointSelf,yPointSelf].terraintype = 9; //Corner Base
					}
					else
					{
						CellInfoArray[xPointSelf, yPointSelf].terraintype = 4;
						CellInfoArray[sos.X, sos.Y].rotation = 0;
					}
				}
				else
				{
					CellInfoArray[xPointSelf, yPointSelf].terraintype = 4;
					CellInfoArray[sos.X, sos.Y].rotation = 0;
				}
				break;
				
				case ("WSN"): //Straight Path
				if(xPointSelf+1 <=gridWidthInSquares-1)
				{
					if(CellInfoArray[xPointSelf+1, yPointSelf].terrainheight > CellInfoArray[xPointSelf, yPointSelf].terrainheight)  //Check only rightside.
					{
						CellInfoArray[xPointSelf,yPointSelf].terraintype = 9; //Corner Base
					}
					else
					{
						CellInfoArray[xPointSelf, yPointSelf].terraintype = 4;
						CellInfoArray[sos.X, sos.Y].rotation = 90;
					}
				}
				else
				{
					CellInfoArray[xPointSelf, yPointSelf].terraintype = 4;
					CellInfoArray[sos.X, sos.Y].rotation = 90;
				}
				break;
				
				case ("WEN"): //Straight Path
				if (yPointSelf - 1 >= 0)
				{
					if (CellInfoArray [xPointSelf, yPointSelf-1].terrainheight > CellInfoArray [xPointSelf, yPointSelf].terrainheight) //Check only rightside.
					{
						CellInfoArray [xPointSelf, yPointSelf].terraintype = 9; //Corner Base
					} 
					else 
					{
						CellInfoArray[xPointSelf, yPointSelf].terraintype = 4;
						CellInfoArray[sos.X, sos.Y].rotation = 180;
					}
			
				}
				else
				{
					CellInfoArray[xPointSelf, yPointSelf].terraintype = 4;
					CellInfoArray[sos.X, sos.Y].rotation = 180;
				}
				break;
				
				case ("SEN"): //Straight Path
				if(xPointSelf-1 >=0)
				{
					if(CellInfoArray[xPointSelf -1, yPointSelf].terrainheight > CellInfoArray[xPointSelf, yPointSelf].terrainheight)  //Check only rightside.
					{
						CellInfoArray[xPointSelf,yPointSelf].terraintype = 9; //Corner Base
					}
					else
					{
						CellInfoArray[xPointSelf, yPointSelf].terraintype = 4;
						CellInfoArray[sos.X, sos.Y].rotation = 270;
					}
				}
			
				else
				{
					CellInfoArray[xPointSelf, yPointSelf].terraintype = 4;
					CellInfoArray[sos.X, sos.Y].rotation = 270;
				}
				break;

			// Any string not listed keeps terraintype as set by the path pass (1) or 0, and falls
			// to the red fallback block below.
			default: break;
			}

		}


		//For every single thing created, create a block on top of it.
		//For every loop in chunks, instantiate something.
		foreach (RectPoint p in grid)
		{
			//GO for each loop
			int terrainLevel = CellInfoArray[p.X, p.Y].TerrainHeight;
			int terrainType = CellInfoArray[p.X, p.Y].TerrainType;
			
			
			
			//If the terrain is greater than zero, do everything else, otherwise no tiles with tha x,y.
			//True if greater.
			if(terrainLevel >= 1)
			{



				//If greater than one, do stuff.
				//Main Block Card that is an entity
				GameObject blockie;

				//If the terrainType Is 2...
				if(terrainType == 2)
				{
					// Types pick prefabs 1, 3, 5, 7 or 9; types 7 and 8 share prefab 7. Prefabs 2,
					// 4, 6 and 8 are never used.
					blockie = tempgameobjectblockprefab;
					blockie = GLMonoBehaviour.Instantiate(blockie);
					Debug.Log (CellInfoArray[p.X, p.Y].terrainheight);
				}
				else if(terrainType == 4) //Outer Spike - Run Forest Blue
				{
					blockie = tempgameobjectblockprefab3;
					blockie = GLMonoBehaviour.Instantiate(blockie);
				}
				else if(terrainType == 5) //Edges.
				{
					blockie = tempgameobjectblockprefab5;
					blockie = GLMonoBehaviour.Instantiate(blockie);
				}
				else if(terrainType == 9) //Bases.
				{
					blockie = tempgameobjectblockprefab9;
					blockie = GLMonoBehaviour.Instantiate(blockie);
				}
				else if(terrainType == 8) //Inner Spikes.
				{
					blockie = tempgameobjectblockprefab7;
					blockie = GLMonoBehaviour.Instantiate(blockie);
				}
				else if(terrainType == 7) //Inner Spikes.
				{
					blockie = tempgameobjectblockprefab7;
					blockie = GLMonoBehaviour.Instantiate(blockie);
				}
				else
				{
					Debug.Log (CellInfoArray[p.X, p.Y].terraintype);
					blockie = tempgameobjectblockprefab7;
					blockie = GLMonoBehaviour.Instantiate(blockie);
					// Any type without its own branch is tinted red so it stands out in the scene.
					blockie.renderer.material.color = Color.red;
				}

				ResultantRotation = CellInfoArray[p.X, p.Y].rotation;

				//Do the stuff up above.
				blockie.transform.parent = gridRoot.transform;
				// Parent is set before localPosition so the map position is relative to gridRoot.
				blockie.transform.localPosition = map[p];
				blockie.transform.rotation= Quaternion.Euler(new Vector3(0, ResultantRotation, 0));
				// Translate defaults to local space, applied after rotation about Y only, so it
				// still lifts straight up: 10 units per height level.
				blockie.transform.Translate (0, terrainLevel*10, 0);

				grid[p] = blockie;
			}

			IndexA++;
		}
	}
}
