/*
 * Builds a random 50 by 30 block terrain once, when the component starts. BuildGrid chains A*
 * paths from the middle of the west edge through one random target in each of the 3 by 2 sections
 * of the grid. Around each target it raises 25 random 5 by 5 patches by one height step each. It
 * then gives every cell a type code and a Y rotation in a CellInformation record, based on which
 * of its four neighbours share its height and which are higher. Finally, each cell of height one
 * or more gets an instantiated prefab chosen by that code, parented to gridRoot and lifted 10
 * units per step.
 */
using System;
using Gamelogic;
using Gamelogic.Grids;
using UnityEngine;
using Random = UnityEngine.Random;

public class RectWorld_Edits12 : GLMonoBehaviour {
	public GameObject blockPrefab; //straight
	public GameObject blockPrefab2; //corner
	public GameObject blockPrefab3; //small ramp
	public GameObject blockPrefab4; //box
	public GameObject blockPrefab5; //ramp
	public GameObject blockPrefab6; //hole
	public GameObject blockPrefab7; //stairs
	public GameObject blockPrefab8; //cube
	public GameObject blockPrefab9; //footprint


	/// <summary>
	/// Parent of every placed block; the positions taken from map are applied as local positions
	/// under it.
	/// </summary>
	public GameObject gridRoot;
	/// <summary>
	/// After BuildGrid, holds the instantiated block for each cell that received one; cells left at
	/// height 0 are never assigned.
	/// </summary>
	RectGrid<GameObject> grid;
	/// <summary>
	/// Converts a grid point to a 3D position on the XZ plane, with cell centres 30 units apart on
	/// both axes.
	/// </summary>
	IMap3D<RectPoint> map;

	// Use this for initialization
	void Start() {
		BuildGrid();
	}

	/// <summary>
	/// Runs in four phases whose order matters: set up per-cell records, raise heights along the
	/// chained targets, classify every cell against its neighbours, then place prefabs.
	/// Classification compares final heights, so every height change must come before it.
	/// </summary>
	void BuildGrid() {
		var ncounter = 0;
		float rotation = 90;

		var numberOfColumns = 50;
		var numberOfRows = 30;
		var cellSize = 30;
		// Margin that keeps each target at least 7 cells inside its section's bounds.
		int randomStartend = 7;
		int columnSegment = 3;
		int rowSegment = 2;
		// Hill centres are drawn from offsets -7 to +6 around each target, since the integer
		// Random.Range excludes its upper bound.
		int randomCreationRadius = 7;
		// Half-width of a square neighbourhood; the hill pass uses footprint + 1, so each hill
		// covers 5 by 5 cells.
		int footprint = 1;
		//Road blocks
		GameObject road = blockPrefab;
		GameObject corner = blockPrefab2;
		GameObject smallramp = blockPrefab3;
		GameObject box = blockPrefab4;
		GameObject ramp = blockPrefab5;
		GameObject hole = blockPrefab6;
		GameObject stairs = blockPrefab7;
		GameObject cube = blockPrefab8;
		GameObject footprintBlock = blockPrefab9;


		grid = RectGrid<GameObject>.Rectangle(numberOfColumns, numberOfRows);
		map =
			new RectMap(new Vector2(cellSize, cellSize))
				.To3DXZ();


		// Indexed [x, y]. Every cell gets a fresh record at height 0 before any pass reads it;
		// terraintype and rotation start at 0.
		var CellInfo = new CellInformation[numberOfColumns,numberOfRows];
		int counter = 0;
		foreach (var point in grid) {
			CellInfo[point.X, point.Y] = new CellInformation();
			CellInfo[point.X, point.Y].terrainheight = 0;
			CellInfo[point.X, point.Y].onPath = false;
			CellInfo[point.X, point.Y].end = false;
			CellInfo[point.X, point.Y].onOtherPath = false;
			CellInfo[point.X, point.Y].needsLadder = false;
			counter++;
		}


		// Upper bound of each column section. 50 / 3 is 16 in integer division, so the entries are
		// 16, 32 and 48. Only the first columnSegment entries are written and read.
		var CoordinatesColumn = new int[columnSegment*10];
		counter = 0;
		int dontcare = 10;
		for (int k = 0; k < columnSegment; k++) {
			CoordinatesColumn[counter] = numberOfColumns/columnSegment*(counter + 1);
			if (dontcare == 10) {
				Debug.Log("THIS MESSAGE NEEDS TO BE READ: " + CoordinatesColumn[counter]);
				dontcare = 1000;
			}	
			counter++;
		}

		// Upper bound of each row section: 30 / 2 = 15, giving 15 and 30.
		var Coordinatesrow = new int[rowSegment*10];
		counter = 0;
		for (int k = 0; k < rowSegment; k++) {
			Coordinatesrow[counter] = numberOfRows/rowSegment*(counter + 1);
			counter++;
		}
		counter = 0;
		int rowcounter = 0;
		int columncounter = 0;
		// The first path starts at column 0, row 15, and each later path starts where the previous
		// one ended.
		var StartPoint = new RectPoint(0, numberOfRows/2);


		// Visits sections column by column, and each column's row sections in turn, for six
		// targets. columncounter and rowcounter track the current section indices.
		for (int t = 0; t < columnSegment; t++) {
			rowcounter = 0;
			for (int v = 0; v < rowSegment; v++) {
				// Lower bound is section start plus margin, upper bound is section end minus
				// margin. For the section ending at 16 this is Range(7, 9), giving column 7 or 8.
				// For the section ending at 48 it is Range(39, 41).
				var tempX = Random.Range(
					CoordinatesColumn[columncounter] - numberOfColumns/columnSegment + randomStartend,
					CoordinatesColumn[columncounter] - randomStartend);
				// The same formula on rows yields Range(7, 8) for the first row section and
				// Range(22, 23) for the second. Since the upper bound is excluded, target rows are
				// always 7 or 22.
				var tempY = Random.Range(Coordinatesrow[rowcounter] - numberOfRows/rowSegment + randomStartend,Coordinatesrow[rowcounter] - randomStartend);

				var newPoint = new RectPoint(tempX, tempY);
				// The A* search runs over the same rectangle grid, from the chained start to this
				// section's target.
				var path = Algorithms.AStar(grid, StartPoint, newPoint);
				ncounter = 0;

				int randomFactor = 0;
				foreach (var point in path) {
					int differentPoints = 0;

					// The TerrainType of 1 does not last, because the classification pass below
					// assigns a type to every cell.
					CellInfo[point.X, point.Y].TerrainType = 1;
					CellInfo[point.X, point.Y].onPath = true;

					//If you determine that the terrain nearby is close enough to change heights, go through each hexpoint in the map
					foreach (var p in grid) {
						bool insideRadius = false;
						int pointX = p.X;
						int pointY = p.Y;
						bool wantToMakeHole = false;
						// Each grid cell, for each path point, has a 10 in 150000 chance. Across
						// 1500 cells that averages 0.1 side paths per path point.
						int randomChance = Random.Range(0, 150000);

						if (randomChance < 10) {
							wantToMakeHole = true;
							randomFactor++;
						}

						int pathX = point.X;
						int pathY = point.Y;
						if (pointX <= pathX + footprint && pointX >= pathX - footprint && pointY <= pathY + footprint &&
						    pointY >= pathY - footprint) {
							insideRadius = true;
						}

						if (wantToMakeHole) {
							var tempPoint = new RectPoint(p.X, p.Y);
							// The side path runs from the chosen cell to the cell in the same
							// column on the target's row.
							var moveRightPoint = new RectPoint(p.X, tempY);
							var path2 = Algorithms.AStar(grid, tempPoint, moveRightPoint);
							foreach (var d in path2) {
								CellInfo[d.X, d.Y].onOtherPath = true;
							}
						}

						differentPoints++;
					}
					ncounter++;
				}

				// Chains the paths: the next section's A* starts at this target.
				StartPoint = newPoint;
				// Raises 25 overlapping hills around the target just reached.
				for (int x = 0; x < 25; x++) {
					ncounter = 0;

					// With targets in columns 7 to 40 and rows 7 or 22, these centres fall between
					// columns 0 and 46 and rows 0 and 28.
					int tempForX = Random.Range(tempX - randomCreationRadius, tempX + randomCreationRadius);
					int tempForY = Random.Range(tempY - randomCreationRadius, tempY + randomCreationRadius);
					
					var endpoint = new RectPoint(tempForX, tempForY);


					//If you determine that the terrain nearby is close enough to change heights, go through each hexpoint in the map
					foreach (var point in grid) {
						bool insideRadius = false;

						int pointX = point.X;
						int pointY = point.Y;
						int pathX = endpoint.X;
						int pathY = endpoint.Y;
						
						// Selects a 5 by 5 square centred on the hill point; cells outside the
						// grid are never visited.
						if (pointX <= pathX + (footprint + 1) && pointX >= pathX - (footprint +1 ) && pointY <= pathY + (footprint + 1) &&
						    pointY >= pathY - (footprint + 1)) {
							insideRadius = true;
						}

						//If you determine that the terrain nearby is close enough to change heights, go through each hexpoint in the map
						//Change Grid to Edit Length of increasement
						if (insideRadius) {
							// Hills stack: a cell covered by k of the 25 squares ends k steps
							// higher.
							CellInfo[point.X, point.Y].terrainheight++;
						}

						ncounter++;
					}
				}

				rowcounter++;
			}
			columncounter++;
		}


		ncounter = 0;
		


		// Builds a code from the in-grid neighbours that have exactly this cell's height. Letters
		// are appended in the fixed order W, S, E, N, so a cell matching north and west yields
		// "WN", not "NW". Neighbours outside the grid never add a letter.
		foreach (var point in grid) {
			var tempx = point.X;
			var tempy = point.Y;
			
			string stringAssembly = string.Empty;
			int connectionCounter = 0;
			
			if (tempx - 1 >= 0) {
				connectionCounter++;
				if (CellInfo[tempx - 1, tempy].terrainheight == CellInfo[tempx, tempy].terrainheight) {
					stringAssembly = stringAssembly + "W";
				}
			}
			if (tempy - 1 >= 0) {
				connectionCounter++;
				if (CellInfo[tempx, tempy - 1].terrainheight == CellInfo[tempx, tempy].terrainheight) {
					stringAssembly = stringAssembly + "S";
				}
			}
			if (tempx + 1 <= numberOfColumns - 1) {
				connectionCounter++;
				if (CellInfo[tempx + 1, tempy].terrainheight == CellInfo[tempx, tempy].terrainheight) {
					stringAssembly = stringAssembly + "E";
				}
			}
			if (tempy + 1 <= numberOfRows - 1) {
				connectionCounter++;
				if (CellInfo[tempx, tempy + 1].terrainheight == CellInfo[tempx, tempy].terrainheight) {
					stringAssembly = stringAssembly + "N";
				}
			}
			
			string stringMode2 = string.Empty;
			

			// All 16 possible codes have a case. "" gets 8, all four gets 9, and a single match
			// gets 7. Two-letter and three-letter codes then look at whether the unmatched sides
			// are higher.
			switch (stringAssembly) {
				case "":
					CellInfo[tempx, tempy].terraintype = 8;
					break;
				case "WSEN":
					CellInfo[tempx, tempy].terraintype = 9;
					break;
				case "W":
					CellInfo[tempx, tempy].terraintype = 7;
					break;
				case "S":
					CellInfo[tempx, tempy].terraintype = 7;
					break;
				case "E":
					CellInfo[tempx, tempy].terraintype = 7;
					break;
				case "N":
					CellInfo[tempx, tempy].terraintype = 7;
					break;
				// For a corner code, the two unmatched sides are checked for a higher neighbour,
				// appended in a fixed order. For example, with "WS" and only the north cell
				// higher, the result is "N", type 4 at rotation 90. If both are higher it is type
				// 9. If neither is higher, because they are lower or off the grid, it is type 2.
				case "WS":
					if ((tempy + 1 <= numberOfRows - 1 && CellInfo[tempx, tempy + 1].terrainheight > CellInfo[tempx, tempy].terrainheight)) {
						stringMode2 = stringMode2 + "N";
					}
					if (tempx + 1 <= numberOfColumns - 1 && CellInfo[tempx + 1, tempy].terrainheight > CellInfo[tempx, tempy].terrainheight) {
						stringMode2 = stringMode2 + "E";
					}
					
				switch (stringMode2) {
						case "N":
							CellInfo[tempx, tempy].terraintype = 4;
							CellInfo[point.X, point.Y].rotation = 90;
							stringMode2 = string.Empty;
							break;
						case "E":
							CellInfo[tempx, tempy].terraintype = 4;
							CellInfo[point.X, point.Y].rotation = 0;
							stringMode2 = string.Empty;
							break;
						case "NE":
							CellInfo[tempx, tempy].terraintype = 9;
							stringMode2 = string.Empty;
							break;
						default:
							CellInfo[tempx, tempy].terraintype = 2;
							CellInfo[point.X, point.Y].rotation = 0;
							stringMode2 = string.Empty;
							break;
							
					}
					
					
					
					break;
				case "EN":
					if ((tempx - 1 >= 0 && CellInfo[tempx - 1, tempy].terrainheight > CellInfo[tempx, tempy].terrainheight)) {
						stringMode2 = stringMode2 + "W";
					}
					if (tempy - 1 >= 0 && CellInfo[tempx, tempy - 1].terrainheight > CellInfo[tempx, tempy].terrainheight) {
						stringMode2 = stringMode2 + "S";
					}
					switch (stringMode2) {
						case "W":
							CellInfo[tempx, tempy].terraintype = 4;
							CellInfo[point.X, point.Y].rotation = 180;
							stringMode2 = string.Empty;
							break;
						case "S":
							CellInfo[tempx, tempy].terraintype = 4;
							CellInfo[point.X, point.Y].rotation = 270;
							stringMode2 = string.Empty;
							break;
						case "WS":
							CellInfo[tempx, tempy].terraintype = 9;
							stringMode2 = string.Empty;
							break;
						default:
							CellInfo[tempx, tempy].terraintype = 2;
							CellInfo[point.X, point.Y].rotation = 180;
							stringMode2 = string.Empty;
							break;
						
					}
					break;
				case "SE":
					if ((tempx - 1 >= 0 && CellInfo[tempx - 1, tempy].terrainheight > CellInfo[tempx, tempy].terrainheight)) {
						stringMode2 = stringMode2 + "W";
					}
					if (tempy + 1 <= numberOfRows - 1 && CellInfo[tempx, tempy + 1].terrainheight > CellInfo[tempx, tempy].terrainheight) {
						stringMode2 = stringMode2 + "N";
					}
					switch (stringMode2) {
						case "W":
							CellInfo[tempx, tempy].terraintype = 4;
							CellInfo[point.X, point.Y].rotation = 0;
							stringMode2 = string.Empty;
							break;
						case "N":
							CellInfo[tempx, tempy].terraintype = 4;
							CellInfo[point.X, point.Y].rotation = 270;
							stringMode2 = string.Empty;
							break;
						case "WN":
							CellInfo[tempx, tempy].terraintype = 9;
							stringMode2 = string.Empty;
							break;
						default:
							CellInfo[tempx, tempy].terraintype = 2;
							CellInfo[point.X, point.Y].rotation = 270;
							stringMode2 = string.Empty;
							break;
						
					}
					break;
				case "WN":
					if ((tempy - 1 >= 0 && CellInfo[tempx, tempy - 1].terrainheight > CellInfo[tempx, tempy].terrainheight)) {
						stringMode2 = stringMode2 + "S";
					}
					if (tempx + 1 <= numberOfColumns - 1 && CellInfo[tempx + 1, tempy].terrainheight > CellInfo[tempx, tempy].terrainheight) {
						stringMode2 = stringMode2 + "E";
					}
					switch (stringMode2) {
						case "S":
							CellInfo[tempx, tempy].terraintype = 4;
							CellInfo[point.X, point.Y].rotation = 90;
							stringMode2 = string.Empty;
							break;
						case "E":
							CellInfo[tempx, tempy].terraintype = 4;
							CellInfo[point.X, point.Y].rotation = 180;
							stringMode2 = string.Empty;
							break;
						case "SE":
							CellInfo[tempx, tempy].terraintype = 9;
							stringMode2 = string.Empty;
							break;
						default:
							CellInfo[tempx, tempy].terraintype = 2;
							CellInfo[point.X, point.Y].rotation = 90;
							stringMode2 = string.Empty;
							break;
						
					}

					break;
				// A straight run along one axis. One higher side gives type 4 with a rotation
				// facing that side, both give 9, and neither gives type 5.
				case "SN":
					if ((tempx - 1 >= 0 && CellInfo[tempx - 1, tempy].terrainheight > CellInfo[tempx, tempy].terrainheight)) {
						stringMode2 = stringMode2 + "W";
					}
					if (tempx + 1 <= numberOfColumns - 1 && CellInfo[tempx + 1, tempy].terrainheight > CellInfo[tempx, tempy].terrainheight) {
						stringMode2 = stringMode2 + "E";
					}
					switch (stringMode2) {
						case "W":
							CellInfo[tempx, tempy].terraintype = 4;
							CellInfo[point.X, point.Y].rotation = 90;
							stringMode2 = string.Empty;
							break;
						case "E":
							CellInfo[tempx, tempy].terraintype = 4;
							CellInfo[point.X, point.Y].rotation = 270;
							stringMode2 = string.Empty;
							break;
						case "WE":
							CellInfo[tempx, tempy].terraintype = 9;
							stringMode2 = string.Empty;
							break;
						default:
							CellInfo[tempx, tempy].terraintype = 5;
							CellInfo[point.X,point.Y].rotation = 0;
							stringMode2 = string.Empty;
							break;
						
					}
					break;
				case "WE":
					if ((tempy - 1 >= 0 && CellInfo[tempx, tempy - 1].terrainheight > CellInfo[tempx, tempy].terrainheight)) {
						stringMode2 = stringMode2 + "S";
					}
					if (tempy + 1 <= numberOfRows - 1 && CellInfo[tempx, tempy + 1].terrainheight > CellInfo[tempx, tempy].terrainheight) {
						stringMode2 = stringMode2 + "N";
					}
					switch (stringMode2) {
						case "S":
							CellInfo[tempx, tempy].terraintype = 4;
							CellInfo[point.X, point.Y].rotation = 0;
							stringMode2 = string.Empty;
							break;
						case "N":
							CellInfo[tempx, tempy].terraintype = 4;
							CellInfo[point.X, point.Y].rotation = 180;
							stringMode2 = string.Empty;
							break;
						case "SN":
							CellInfo[tempx, tempy].terraintype = 9;
							stringMode2 = string.Empty;
							break;
						default:
							CellInfo[tempx, tempy].terraintype = 5;
							CellInfo[point.X, point.Y].rotation = 90;
							stringMode2 = string.Empty;
							break;
					}
					break;
				// For three matching sides, only the single unmatched side is examined. If it is
				// higher the cell becomes 9; otherwise, whether lower or off the grid, it is type
				// 4 with a fixed rotation.
				case "WSE":
					if ((tempy + 1 <= numberOfRows - 1)) {
						if (CellInfo[tempx, tempy + 1].terrainheight > CellInfo[tempx, tempy].terrainheight) {
							CellInfo[tempx, tempy].terraintype = 9;
						} else {
							CellInfo[tempx, tempy].terraintype = 4;
							CellInfo[point.X,point.Y].rotation = 0;
						}
					}
					else {
						CellInfo[tempx, tempy].terraintype = 4;
						CellInfo[point.X,point.Y].rotation = 0;
					}
					break;
				case "WSN":
					if ((tempx + 1 <= numberOfColumns - 1)) {
						if (CellInfo[tempx + 1, tempy].terrainheight > CellInfo[tempx, tempy].terrainheight) {
							CellInfo[tempx, tempy].terraintype = 9;
						} else {
							CellInfo[tempx, tempy].terraintype = 4;
							CellInfo[point.X,point.Y].rotation = 90;
						}
					}
					else {
						CellInfo[tempx, tempy].terraintype = 4;
						CellInfo[point.X,point.Y].rotation = 90;
					}
					break;
				case "WEN":
					if ((tempy - 1 >= 0)) {
						if (CellInfo[tempx, tempy - 1].terrainheight > CellInfo[tempx, tempy].terrainheight) {
							CellInfo[tempx, tempy].terraintype = 9;
						} else {
							CellInfo[tempx, tempy].terraintype = 4;
							CellInfo[point.X,point.Y].rotation = 180;
						}
					}
					else {
						CellInfo[tempx, tempy].terraintype = 4;
						CellInfo[point.X,point.Y].rotation = 180;
					}
					break;
				case "SEN":
					if ((tempx - 1 >= 0)) {
						if (CellInfo[tempx - 1, tempy].terrainheight > CellInfo[tempx, tempy].terrainheight) {
							CellInfo[tempx, tempy].terraintype = 9;
						} else {
							CellInfo[tempx, tempy].terraintype = 4;
							CellInfo[point.X,point.Y].rotation = 270;
						}
					}
					else {
						CellInfo[tempx, tempy].terraintype = 4;
						CellInfo[point.X,point.Y].rotation = 270;
					}
					break;
			}
		}
		
		// Placement pass. Cells still at height 0 receive no object, whatever type code they were
		// given.
		foreach (var point in grid) {
			var terrainheight = CellInfo[point.X, point.Y].TerrainHeight;
			var type = CellInfo[point.X, point.Y].TerrainType;
			if (terrainheight >= 1) {
				GameObject held;
				
				// Type codes map to prefabs here: 2 to blockPrefab, 4 to blockPrefab3, 5 to
				// blockPrefab5, 9 to blockPrefab9, and both 7 and 8 to blockPrefab7.
				if (type == 2) {
					held = road;
					held = Instantiate(held);
					Debug.Log(CellInfo[point.X, point.Y].terrainheight);

				} else if (type == 4) {
					held = smallramp;
					held = Instantiate(held);
				}
				else if (type == 5) {
					held = ramp;
					held = Instantiate(held);
				}
				else if (type == 9) {
					held = footprintBlock;
					held = Instantiate(held);
				}
				else if(type == 8)
				{
					held = stairs;
					held = Instantiate(held);

				}
				else if(type == 7)
				{
					held = stairs;
					held = Instantiate(held);

				}
				else
				{
					Debug.Log(CellInfo[point.X, point.Y].terraintype);
					held = stairs;
					held = Instantiate(held);
					held.renderer.material.color = Color.red;

				}


				// Cells whose case set no rotation, such as type 9, 7 and 8 cells, use the
				// record's default of 0.
				rotation = CellInfo[point.X, point.Y].rotation;
				

				held.transform.parent = gridRoot.transform;
				// map returns the cell's position relative to gridRoot, which is why the parent is
				// set first.
				held.transform.localPosition = map[point];
				held.transform.rotation = Quaternion.Euler(new Vector3(0, rotation, 0));
				// The world rotation set just before is about Y only, so this local-space move is
				// straight up by 10 units per height step. For example, height 3 lifts the block
				// 30 units.
				held.transform.Translate(0,terrainheight*10,0);
				// Records the instance so the grid maps each built cell to its block.
				grid[point] = held;

			}
			ncounter++;
		}
	}
	/// <summary>
	/// Per-cell record, filled only inside BuildGrid. The passes there read and write
	/// terrainheight, terraintype and rotation, both directly and through the two properties below.
	/// </summary>
	public class CellInformation
	{
		 public int cellX;
		public int cellY;
		public bool onPath;
		public int classType;
		public bool end;
		public bool onOtherPath;
		public int terraintype;
		public bool needsLadder;
		public int rotation;
		public int terrainheight;
		
		/// <summary>
		/// Plain wrapper over terraintype; BuildGrid uses this property and the field
		/// interchangeably.
		/// </summary>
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
		/// <summary>
		/// Plain wrapper over terrainheight, the count of hill squares covering the cell.
		/// </summary>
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
}
