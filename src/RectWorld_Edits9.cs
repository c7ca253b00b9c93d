/*
 * Generates a 50-by-30 block terrain once at start. BuildGrid first fills a CellInformation array
 * with defaults. It then chains A* paths through three random waypoints, one per column band, and
 * raises heights in a 3-by-3 area around each path cell and in 5-by-5 plateaus near each waypoint.
 * Next it classifies each path cell by its path neighbors into a type, a rotation, an end flag and
 * a ladder flag. Last, it spawns a prefab for each cell with height at least 1, colors it by
 * class, and lifts it by its height.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using Gamelogic.Grids;

public class RectWorld_Edits9 : GLMonoBehaviour {

	/// <summary>
	/// At spawn time, blockPrefab serves end, straight and default cells, blockPrefab2 corners,
	/// blockPrefab3 ladder ends and corners, and blockPrefab4 ladder straights.
	/// </summary>
	public GameObject blockPrefab;
	public GameObject blockPrefab2;
	public GameObject blockPrefab3;
	public GameObject blockPrefab4;
	public GameObject blockPrefab5;
	public GameObject blockPrefab6;
	public GameObject blockPrefab7;
	public GameObject blockPrefab8;
	public GameObject blockPrefab9;

	public GameObject gridRoot;

	/// <summary>
	/// After BuildGrid, this holds the spawned block only for cells whose height is at least 1.
	/// </summary>
	private IGrid<GameObject, RectPoint> grid;
	private IMap3D<RectPoint> map;
	
	
	public void Start()
	{
		BuildGrid();
	}

	/// <summary>
	/// Holds per-cell generation state. The lower-case fields and the TerrainType/TerrainHeight
	/// properties share the same storage, and BuildGrid uses both forms.
	/// </summary>
	public class CellInformation
	{
		public int cellX;
		public int cellY;
		public bool onPath;
		public int classType;
		/// <summary>
		/// Set for a path cell that has exactly one path neighbor.
		/// </summary>
		public bool end;
		public bool onOtherPath;
		
		public int terraintype;
		public bool needsLadder;
		/// <summary>
		/// This is a Y-axis angle in degrees, applied when the block is placed.
		/// </summary>
		public int rotation;
		public int terrainheight;
		
		public int TerrainType
		{
			get { return terraintype; }
			set { terraintype = value; }
		}
		
		public int TerrainHeight
		{
			get { return terrainheight; }
			set { terrainheight = value; }
		}
	}

		void BuildGrid()
		{
			int visited = 0;

			float angle = 90;

			int width = 50;
			int depth = 30;

			// This margin keeps waypoints away from the edges of their band.
			int diff = 4;
			int depz = 30;
			// This is the number of column bands, and so the number of waypoints per row band,
			// since there is one row band.
			int numberoftimesforcolumn = 3;
			int numberoftimesforrow = 1;

			// A plateau centre can fall up to this far from its waypoint.
			int wiggle = 7;

			// Path cells raise a square of this radius around them, 3 by 3 for a value of 1;
			// plateaus use one more, giving 5 by 5.
			int raisewiggle = 1;

			GameObject bp = blockPrefab;
			GameObject bp2 = blockPrefab2;
			GameObject bp3 = blockPrefab3;
			GameObject bp4 = blockPrefab4;
			GameObject bp5 = blockPrefab5;
			GameObject bp6 = blockPrefab6;
			GameObject bp7 = blockPrefab7;
			GameObject bp8 = blockPrefab8;
			GameObject bp9 = blockPrefab9;
			

			grid = RectGrid<GameObject>.Rectangle(width, depth);
			//IMap local to this map
			map = new RectMap(new Vector2(depz, depz)).To3DXZ();
			
			
			//Make an information array - keep track of spaces
			
			CellInformation[,] info = new CellInformation[width,depth];
			int count = 0;

            //sets the array of information with default values
			foreach(RectPoint rp in grid) {
				
				// Fields not set here, such as terraintype and rotation, start at 0.
				info[rp.X, rp.Y] = new CellInformation();
				info[rp.X,rp.Y].TerrainHeight = 0;
				info[rp.X, rp.Y].onPath = false;
				info[rp.X,rp.Y].end = false;
				info[rp.X,rp.Y].onOtherPath = false;
				info[rp.X,rp.Y].needsLadder = false;
				count++;
			}

            //calculates initial cutoffs for the grids to start at
			int[] xcutt = new int[numberoftimesforcolumn * 10];
			
			count = 0;
			for(int column = 0; column < numberoftimesforcolumn; column++)  //width
			{
				// 50/3 is 16 in integer division, so the cutoffs are 16, 32 and 48, and columns 48
				// and 49 never get a waypoint. Only the first three of the 30 slots are filled.
				xcutt[count] = (width / numberoftimesforcolumn) * (count + 1);
				count++;
			}

			int[] ycutt = new int[numberoftimesforrow * 10];
			count = 0;
			for(int row = 0; row < numberoftimesforrow; row++)  //depth
			{
				// With one row band, the only cutoff is 30.
				ycutt[count] = (depth / numberoftimesforrow) * (count + 1);
				count++;
			}
			
			count = 0;
			int counterforcolumn = 0;
			int counterforrow = 0;
			
			//START
			RectPoint startpointers = new RectPoint(0, (depth / 2));
			
			for(int column = 0; column < numberoftimesforcolumn; column++)
			{
				counterforrow = 0;
				for(int row = 0; row < numberoftimesforrow; row++)
				{
					// Random.Range with ints excludes its maximum. The first band gives Range(4,
					// 12), so x is 4 to 11; later bands give 20 to 27 and 36 to 43, and y gives
					// Range(4, 26), so 4 to 25.
					int xvar = UnityEngine.Random.Range(xcutt[counterforcolumn] - (width / numberoftimesforcolumn) + diff, xcutt[counterforcolumn] - diff);
					int yvar = UnityEngine.Random.Range(ycutt[counterforrow] - (depth / numberoftimesforrow) + diff, ycutt[counterforrow] - diff);

					RectPoint endpointers = new RectPoint(xvar, yvar);

					var pointList = Algorithms.AStar(grid, startpointers, endpointers);
					
					visited=0;
					int count2 = 0;
					foreach(RectPoint result in pointList)
					{
						int countheight = 0;
						// Every path cell starts as type 1; the neighbor pass may change it to 2.
						info[result.X, result.Y].TerrainType = 1;
						info[result.X, result.Y].onPath = true;

						foreach(RectPoint rp in grid)
						{
							
							
							bool add = false;
							int gridx = rp.X;
							int gridy = rp.Y;
							bool altpath = false;
							
							// A cell starts an alt path with a 10-in-150000 chance on each visit.
							// Every cell is visited once for each path point, so 1500 cells give
							// about 0.1 alt paths per path point.
							int newpath = UnityEngine.Random.Range(0,150000);
							if(newpath < 10){
								altpath = true;
								count2++;
							}
							
							int rpx = result.X;
							int rpy = result.Y;

							// Cells within raisewiggle of the path point in both axes have their
							// height set, not added, to 1 or 2, so a later path point can
							// overwrite an earlier one.
							if(gridx <= rpx + raisewiggle && gridx >= rpx - raisewiggle && gridy <= rpy + raisewiggle && gridy >= rpy - raisewiggle)
							{
								add = true;
							}
							
							if(add){
								info[rp.X, rp.Y].TerrainHeight = UnityEngine.Random.Range(1, 3);
							}
							
							
							
							if(altpath){
								
								RectPoint startnew = new RectPoint(rp.X, rp.Y);
								// The alt path runs in the same column to the waypoint's row and
								// only marks onOtherPath.
								RectPoint endnew = new RectPoint(rp.X, yvar);
								var newList = Algorithms.AStar(grid, startnew, endnew);
								
								foreach(RectPoint newVar in newList){
									info[newVar.X, newVar.Y].onOtherPath = true;
								}
								
							}
							
							countheight++;
						}
						visited++;
					}

					// Each waypoint starts the next segment, so the three paths join into one
					// chain.
					startpointers = endpointers;
					Debug.Log("number of alt paths: " + count2);
					
					//chunk is the center plateau - option for the center plateau
					
					for(int cc = 0; cc < 25; cc++){

						visited=0;

						// Each of the 25 plateaus is centred within xvar−7 to xvar+6 and likewise
						// in y, since the max is excluded.
						int xvarc = UnityEngine.Random.Range(xvar - wiggle, xvar + wiggle);
						int yvarc = UnityEngine.Random.Range(yvar - wiggle, yvar + wiggle);
						
						RectPoint endpointsc = new RectPoint(xvarc, yvarc);
						
						foreach(RectPoint rp in grid)
						{
							
							bool add = false;
							int gridx = rp.X;
							int gridy = rp.Y;
							int chunkx = endpointsc.X;
							int chunky = endpointsc.Y;
							
							if(gridx <= chunkx + (raisewiggle + 1) && gridx >= chunkx - (raisewiggle + 1) && gridy <= chunky + (raisewiggle + 1) && gridy >= chunky - (raisewiggle + 1))
							{
								add = true;
							}
							
							if(add){
								
								int height = info[rp.X, rp.Y].TerrainHeight;
								// Overlapping plateaus stack, so a cell covered by three of them
								// gains 3 height.
								info[rp.X, rp.Y].TerrainHeight = (height + 1);
							}
							
							visited++;
						}
					}
					counterforrow++;
				}
				counterforcolumn++;
			}
			
			//TERRAIN type stuff
			visited = 0;
			foreach(RectPoint rp in grid){
				
				int gridx = rp.X;
				int gridy = rp.Y;
				
				bool LEFTneigbor = false;
				bool RIGHTneigbor = false;
				bool DOWNneigbor = false;
				bool UPneigbor = false;
				
				bool needsladder = false;
				
				//TERRAIN TYPE STUFF
				int countneigbors = 0;
				
				if(gridx - 1 < 0 || gridy - 1 < 0 || gridx + 1 > width || gridy + 1 > depth)
				{
					// In practice this catches column 0 and row 0; the later type checks can still
					// overwrite it.
					info[gridx, gridy].terraintype = 6;
				}
				
				// Only path cells count neighbors, so countneigbors stays 0 for all other cells,
				// and end, type and rotation are left as they were.
				if(info[rp.X, rp.Y].onPath){
					//left neighbor
					if(gridx-1 >= 0 && info[gridx-1, gridy].onPath){
						LEFTneigbor = true;
						countneigbors++;
						
						if(info[gridx-1, gridy].terrainheight > info[gridx, gridy].terrainheight){
							// A ladder is flagged when any path neighbor is higher than this cell.
							needsladder = true;
						}
					}
					//down neighbor
					if(gridy-1 >= 0 && info[gridx, gridy-1].onPath){
						DOWNneigbor = true;
						countneigbors ++;
						
						if(info[gridx, gridy-1].terrainheight > info[gridx, gridy].terrainheight){
							needsladder = true;
						}
					}
					//right neighbor
					if(gridx+1 <= width && info[gridx+1, gridy].onPath){
						RIGHTneigbor = true;
						countneigbors ++;
						
						if(info[gridx+1, gridy].terrainheight > info[gridx, gridy].terrainheight){
							needsladder = true;
						}
					}
					
					//up neighbor
					if(gridy+1 <= depth && info[gridx, gridy+1].onPath){
						UPneigbor = true;
						countneigbors ++;
						
						if(info[gridx, gridy+1].terrainheight > info[gridx, gridy].terrainheight){
							needsladder = true;
						}
					}
				}
				
				if(countneigbors == 1){
					info[rp.X, rp.Y].end = true;
				}
				
				// The corner test runs after the straight test, so a cell with left, right and up
				// neighbors is set to 2, then overwritten to 1.
				if(LEFTneigbor && RIGHTneigbor || UPneigbor && DOWNneigbor)
				{
					info[rp.X, rp.Y].terraintype = 2;
					
				}

				if(LEFTneigbor && UPneigbor || (LEFTneigbor && DOWNneigbor || RIGHTneigbor && UPneigbor || RIGHTneigbor && DOWNneigbor))
				{
					info[rp.X, rp.Y].terraintype = 1;
				}
				
				if(needsladder)
				{
					info[rp.X, rp.Y].needsLadder = true;
				}
				
				// Later tests override earlier ones. For left, right and down, the angle becomes
				// 90 and then 0.
				if(UPneigbor && DOWNneigbor)
				{
					info[rp.X, rp.Y].rotation = 0;
				}
				
				if(LEFTneigbor && RIGHTneigbor)
				{
					info[rp.X, rp.Y].rotation = 90;
				}
				
				if(LEFTneigbor && UPneigbor)
				{
					info[rp.X, rp.Y].rotation = 90;
				}
				
				if(LEFTneigbor && DOWNneigbor)
				{
					info[rp.X, rp.Y].rotation = 0;
				}
				
				if(RIGHTneigbor && UPneigbor)
				{
					info[rp.X, rp.Y].rotation = 180;
				}
				
				if(RIGHTneigbor && DOWNneigbor)
				{
					info[rp.X, rp.Y].rotation = 270;
				}
			}

            //Brings the cell information to where it needs to generate on the grid
            //needs a grid root to parent the blocks to

			int num = 0;
			string cubename = string.Empty;
			
			foreach(RectPoint rp in grid)
			{
				int heyheight = info[rp.X,rp.Y].TerrainHeight;
				int heytype = info[rp.X,rp.Y].TerrainType;
				bool heypath = info[rp.X,rp.Y].onPath;

				// Cells left at height 0 get no block and no grid entry.
				if(heyheight >= 1)
				{
					GameObject generatedBlock = bp;
					
					// The end flag takes priority over the terrain type when choosing a prefab.
					if(info[rp.X, rp.Y].end){
						if(!info[rp.X,rp.Y].needsLadder)
						{
							generatedBlock = bp;
							generatedBlock = Instantiate(generatedBlock);
							// Renderer.material returns this block's own material instance, so
							// coloring one block does not recolor the prefab.
							generatedBlock.renderer.material.color = Color.red;
						}else{
							generatedBlock = bp3;
							generatedBlock = Instantiate(generatedBlock);
							generatedBlock.renderer.material.color = Color.cyan;
						}
					}
					else if(heytype == 1)
					{
						if(!info[rp.X,rp.Y].needsLadder)
						{
							generatedBlock = bp2;
							generatedBlock = Instantiate(generatedBlock);
							generatedBlock.renderer.material.color = Color.green;
						}else{
							generatedBlock = bp3;
							generatedBlock = Instantiate(generatedBlock);
							generatedBlock.renderer.material.color = Color.cyan;
						}
					}
					else if(heytype == 2)
					{
						if(!info[rp.X,rp.Y].needsLadder)
						{
							generatedBlock = bp;
							generatedBlock = Instantiate(generatedBlock);
							generatedBlock.renderer.material.color = Color.yellow;
						}else{
							generatedBlock = bp4;
							generatedBlock = Instantiate(generatedBlock);
							generatedBlock.renderer.material.color = Color.cyan;
						}
					}
					else if(heytype == 3)
					{
						generatedBlock = Instantiate(generatedBlock);
						generatedBlock.renderer.material.color = Color.black;
					}
					else if(heytype == 4)
					{
						generatedBlock = Instantiate(generatedBlock);
						generatedBlock.renderer.material.color = Color.black;
					}
					else
					{
						//BLUE DEFAULT
						generatedBlock = Instantiate(generatedBlock);
						generatedBlock.renderer.material.color = Color.blue;
					}
					
					
					
					
					//Parenting
					
					angle = info[rp.X,rp.Y].rotation;
					
					
					generatedBlock.transform.parent = gridRoot.transform;
					// The block is first placed at the map position under gridRoot, then rotated
					// in world space about Y.
					generatedBlock.transform.localPosition = map[rp];
					generatedBlock.transform.rotation = Quaternion.Euler(new Vector3(0, angle, 0));
					// Translate moves along the block's own up axis, so a height of 3 lifts it 30
					// units.
					generatedBlock.transform.Translate(0,heyheight * 10,0);
					
					grid[rp] = generatedBlock;

				}
				
				num++;
			}
		}
}
