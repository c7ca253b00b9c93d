/*
 * Builds a 50 by 30 block terrain once at start. It chains A* routes from the left edge through
 * random targets in three bands along x, sets a 3x3 strip along each route to height 1 or 2, and
 * then stacks 25 random 5x5 bumps near each target. A second pass reads each cell's four
 * neighbours and picks a shape code and a Y rotation from which neighbours share its height and
 * which stand higher. A last pass instantiates one prefab per shape for each cell of height 1 or
 * more, parents it under gridRoot and lifts it 10 units per height step. All passes share one
 * local CellInformation array, and the shape pass must run after every height change.
 */
using UnityEngine;
using System.Collections;
using Gamelogic.Grids;
using System.Collections.Generic;

public class RectWorld_Edits10 : GLMonoBehaviour
{
    /// <summary>
    /// Unity fills these public fields in the Inspector; BuildGrid picks among them by each cell's
    /// terrain type when it places blocks.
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

    /// <summary>
    /// Each placed block becomes a child of this object, so block positions are local to it.
    /// </summary>
    public GameObject gridRoot;
    /// <summary>
    /// After BuildGrid, this holds the block for each cell of height 1 or more; cells of height 0
    /// are never assigned here.
    /// </summary>
    private RectGrid<GameObject> grid; 
    /// <summary>
    /// Turns a grid point into a local 3D position on the XZ plane, with cells 30 units apart.
    /// </summary>
    private IMap3D<RectPoint> map;

    /// <summary>
    /// Unity calls this once before the first frame, so the whole world is built a single time.
    /// </summary>
    public void Start()
    {
        BuildGrid();

    }

    /// <summary>
    /// Per-cell record used only inside BuildGrid: height, shape code and rotation, plus route
    /// flags.
    /// </summary>
    public class CellInformation
    {
        public int cellX;
        public int cellY;
        /// <summary>
        /// Wraps the terraintype field; the shape pass writes the field directly and the placement
        /// pass reads this property, so both name the same value.
        /// </summary>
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
        /// <summary>
        /// Set on cells of the main A* routes, while onOtherPath marks cells of the short vertical
        /// branches.
        /// </summary>
        public bool onPath = false;
        public int classType;
        public bool end = false;
        public bool onOtherPath = false;

        public int terraintype = 0;
        public bool needsLadder = false;

        /// <summary>
        /// Yaw in degrees written by the shape pass; shapes for which that pass sets no rotation
        /// keep 0.
        /// </summary>
        public int rotation = 0;

        /// <summary>
        /// Height in whole steps; each step lifts the placed block 10 units.
        /// </summary>
        public int terrainheight = 0;
    }

    /// <summary>
    /// Runs four passes in order over one local cell array: routes, bumps, shapes, placement. Each
    /// pass depends on the results of the one before it.
    /// </summary>
    private void BuildGrid()
    {
        int mapsize = 0;
        float rotation = 90.0f;

        // Grid size in cells; CPGrid uses the same bounds, so p.X runs 0..49 and p.Y runs 0..29.
        int x = 50;
        int y = 30;
		
		// Margin kept between a random target and the edges of its band.
		int ladderdist = 4;
		// World spacing between cell centres, used for both axes of the map.
		int celldist = 30;
		
		// Number of bands along x, with one route target per band; maxtowers is the number of
		// bands along y.
		int maxpaths = 3;
		int maxtowers = 1;
		
		// Half-width of the window around a target in which bump centres are drawn.
		int pathcheck = 7;
        // Chebyshev radius of the raised square around a route cell: 1 gives 3x3.
        int footprint = 1;
		
        // set our prefabs
        GameObject prefab = blockPrefab;
        GameObject prefab2 = blockPrefab2;
        GameObject prefab3 = blockPrefab3;
        GameObject prefab4 = blockPrefab4;
        GameObject prefab5 = blockPrefab5;
        GameObject prefab6 = blockPrefab6;
        GameObject prefab7 = blockPrefab7;
        GameObject prefab8 = blockPrefab8;
        GameObject prefab9 = blockPrefab9;


        // The grid covers the same 50 by 30 points as CPGrid, so every point p indexes CPGrid
        // safely.
        grid = RectGrid<GameObject>.Rectangle(x, y);
        // To3DXZ lays the 2D rect map on the XZ plane, so the grid's Y becomes world Z.
        map = new RectMap(new Vector2(celldist, celldist)).To3DXZ(); 

        // Indexed [X, Y], matching RectPoint coordinates.
        CellInformation[,] CPGrid = new CellInformation[x, y];
		
		
		int pass = 0;
		
		foreach(RectPoint p in grid)
		{
			
			// Every cell gets its record before any later pass reads it, and all heights start at
			// 0.
			CPGrid[p.X,p.Y] = new CellInformation();
			CPGrid[p.X,p.Y].TerrainHeight = 0;
			CPGrid[p.X,p.Y].onPath = false;
			CPGrid[p.X,p.Y].end = false;
            CPGrid[p.X, p.Y].onOtherPath = false;
            CPGrid[p.X, p.Y].needsLadder = false;
            
			pass++;
		}
		
		
		// Only the first maxpaths slots are written. Integer division gives 50 / 3 = 16, so band
		// ends are 16, 32 and 48.
		int[] targetx = new int[maxpaths * 10];
		pass = 0;
		

		for(int i = 0; i < maxpaths; i++)
		{
            targetx[pass] = (x / maxpaths) * ((pass) + 1);
		    pass++;
		}

        // With one tower band, 30 / 1 = 30, so the single y band spans the whole height.
        int[] targety = new int[maxtowers * 10];
		pass = 0;

		for(int i = 0; i < maxtowers; i++)
		{
            targety[pass] = (y / maxtowers) * ((pass) + 1);
		    pass++;
		}
		
		
		pass = 0;
		int towerindex = 0;
        int pathindex = 0;
        // The first route starts at (0, 15), mid-left. Each later route starts where the last one
        // ended, so the routes chain into one walk from left to right.
        RectPoint prev = new RectPoint(0, y / 2);
		
		for (int a = 0; a < maxpaths; a++)
		{
			// towerindex indexes targety, so it restarts at the first tower for every path.
			towerindex = 0;
			
            for (int b = 0; b < maxtowers; b++)
			{
				// Integer Random.Range excludes its max. For a = 0 this is Range(4, 12), giving
				// 4..11; a = 1 gives 20..27 and a = 2 gives 36..43.
				int targetx2 = Random.Range(targetx[a] -  (x / maxpaths) + ladderdist, targetx[a] - ladderdist);
                // Range(30 - 30 + 4, 30 - 4) = Range(4, 26), giving rows 4..25, so each target
                // keeps 4 cells from the top and bottom edges.
                int targety2 = Random.Range(targety[towerindex] - (y / maxtowers) + ladderdist, targety[towerindex] - ladderdist);


                RectPoint selectedgo = new RectPoint(targetx2, targety2);
				
				//To move from our starting point "start" to our target point "target", and assuming a grid "grid":
				IEnumerable<RectPoint> path = Algorithms.AStar(grid, prev, selectedgo);

				mapsize = 0;
				

                int secondPath = 0;
				foreach(RectPoint s in path)
				{
					int counting = 0;

					// This 1 survives only on cells that the shape pass leaves untouched. Every
					// other shape case overwrites terraintype.
					CPGrid[s.X, s.Y].TerrainType = 1;
					CPGrid[s.X, s.Y].onPath = true;
					
					// For each route cell, the whole grid of 1500 cells is scanned. That scan both
					// raises the 3x3 square and rolls for branch starts.
					foreach(RectPoint p in grid)
					{
						bool found = false;

						
						int currentx = p.X;
						int currenty = p.Y;
                        bool secondTrueFalse = false;

                        // A cell starts a branch when the roll is below 10, a chance of 10 in
                        // 150000 per cell for each route step.
                        int RANDVAR = Random.Range(0, 150000);
                        if (RANDVAR < 10)
                        {
                            secondTrueFalse = true;
                            secondPath++;
                        }

						int currentpointx = s.X;
						int currentpointy = s.Y;
						
						// Chebyshev test: true for the 3x3 block centred on the path cell.
						if ( currentx <= currentpointx + footprint && currentx >= currentpointx - footprint &&  currenty <= currentpointy + footprint && currenty >= currentpointy - footprint)
						{
							found = true;
						}
						if (found == true)
                        {
                            

                            // Random.Range(1, 3) gives 1 or 2. Because this assigns rather than
                            // adds, a later route step whose square overlaps resets heights built
                            // earlier, including bumps around the previous target, where the next
                            // route begins.
                            CPGrid[p.X, p.Y].TerrainHeight = Random.Range(1, 3);
						}

                        if(secondTrueFalse == true)
                        {
                            // A branch runs straight in y from the rolled cell to the current
                            // target's row. It only sets onOtherPath and leaves heights and types
                            // alone.
                            RectPoint startnew = new RectPoint(p.X, p.Y);
                            RectPoint endnew = new RectPoint(p.X, targety2);
                            IEnumerable<RectPoint> path2 = Algorithms.AStar(grid, startnew, endnew);
                            foreach (RectPoint q in path2)
                            {

                                CPGrid[q.X, q.Y].onOtherPath = true;

                            }
                        }

						counting++;
					}
					mapsize++;
				}
				// Set before the bumps so that the next route segment leaves from this target.
				prev = selectedgo;
				
				
				
                // Each target gets 25 bumps. Centres fall in targetx2 - 7 .. targetx2 + 6 and
                // targety2 - 7 .. targety2 + 6, which can lie partly or fully outside the grid.
                for (int bump = 0; bump < 25; bump++)
				{
					mapsize = 0;
					int mapx = Random.Range(targetx2 - pathcheck, targetx2 + pathcheck);
					int mapy = Random.Range(targety2 - pathcheck, targety2 + pathcheck);
					RectPoint mappoint = new RectPoint(mapx, mapy);
					// The code scans grid cells and tests their distance instead of indexing
					// around the centre, so an off-grid centre causes no bad index. Only the part
					// of the square inside the grid rises.
					foreach(RectPoint p in grid)
					{
						bool found = false;

						
						int currentx = p.X;
						int currenty = p.Y;
						
						int currentpointx = mapx;
						int currentpointy = mapy;

                        // footprint + 1 = 2, so this is a 5x5 square. The path squares use
                        // footprint alone, which makes them 3x3.
                        if (currentx <= currentpointx + (footprint + 1) && currentx >= currentpointx - (footprint + 1) && currenty <= currentpointy + (footprint + 1) && currenty >= currentpointy - (footprint + 1))
						{
							found = true;
						}
						if (found == true)
						{
							int currentterrheight = CPGrid[p.X, p.Y].TerrainHeight;
                            // Adding rather than assigning makes overlapping bumps stack. For
                            // example, a cell of height 2 covered by three bump squares ends at
                            // height 5.
                            CPGrid[p.X, p.Y].TerrainHeight = currentterrheight + 1;
						}
						
						mapsize++;
					}
				}
				towerindex++;
			}
			pathindex++;
		}


			mapsize = 0;
            {
                // Shape pass. It must run after all heights are final, because it reads every
                // neighbour's height. It writes only terraintype and rotation, never height.
                foreach (RectPoint o in grid)
                {
                    // The border tests below keep every neighbour index in range; a neighbour
                    // outside the grid counts as neither equal nor higher.
                    int cellx = o.X;
                    int celly = o.Y;
                    // Letters of equal-height neighbours are appended in the fixed order W, S, E,
                    // N, so each set of matching sides yields exactly one string. The case labels
                    // below rely on this order.
                    string dirstring = string.Empty;
                    int dircount = 0;
                    // A missing neighbour never adds a letter, so a flat cell on the border cannot
                    // reach "WSEN". For example, a flat cell at (0, 0) gets "EN", and its W and S
                    // checks below are skipped, so it becomes a corner with rotation 180.
                    if (cellx - 1 >= 0)
                    {
                        dircount++;
                        if (CPGrid[cellx - 1, celly].terrainheight == CPGrid[cellx, celly].terrainheight)
                        {
                            dirstring = dirstring + "W";
                        }
                    }
                    if (celly - 1 >= 0)
                    {
                        dircount++;
                        if (CPGrid[cellx, celly - 1].terrainheight == CPGrid[cellx, celly].terrainheight)
                        {
                            dirstring = dirstring + "S";
                        }
                    }
                    if (cellx + 1 <= x - 1)
                    {
                        dircount++;
                        if (CPGrid[cellx + 1, celly].terrainheight == CPGrid[cellx, celly].terrainheight)
                        {
                            dirstring = dirstring + "E";
                        }
                    }
                    if (celly + 1 <= y - 1)
                    {
                        dircount++;
                        if (CPGrid[cellx, celly + 1].terrainheight == CPGrid[cellx, celly].terrainheight)
                        {
                            dirstring = dirstring + "N";
                        }
                    }

                    string nextdir = string.Empty;

                    // There are no cases for single letters. A cell with exactly one equal
                    // neighbour keeps its earlier type 0 or 1 and rotation 0, and it is drawn by
                    // the red fallback if its height is 1 or more.
                    switch (dirstring)
                    {
                        // No neighbour shares this cell's height.
                        case (""):
                            CPGrid[cellx, celly].terraintype = 8; // it's up
                            break;
                        case ("WSEN"):
                            CPGrid[cellx, celly].terraintype = 9; // it's flat
                            break;
                        // Two adjacent sides match, so the code checks whether the other two sides
                        // stand higher. Example: the cell is 2, W and S are 2, N is 3 and E is 1,
                        // so nextdir is "N", giving type 4 with rotation 90. If neither side is
                        // higher (both lower or off-grid), the cell becomes a corner.
                        case ("WS"):
                            if (celly + 1 <= y - 1)
                            {
                                if (CPGrid[cellx, celly + 1].terrainheight > CPGrid[cellx, celly].terrainheight)
                                {
                                    nextdir = nextdir + "N";
                                }
                            }
                            if (cellx + 1 <= x - 1)
                            {
                                if (CPGrid[cellx + 1, celly].terrainheight > CPGrid[cellx, celly].terrainheight)
                                {
                                    nextdir = nextdir + "E";
                                }
                            }
                            // nextdir is built N then E, so when both are higher it reads "NE";
                            // the labels must follow the same order.
                            switch (nextdir)
                            {
                                case ("N"):
                                    CPGrid[cellx, celly].terraintype = 4; // it's diagonalish a
                                    CPGrid[o.X, o.Y].rotation = 90;
                                    nextdir = string.Empty;
                                    break;
                                case ("E"):
                                    CPGrid[cellx, celly].terraintype = 4; // it's diagonalish a
                                    CPGrid[o.X, o.Y].rotation = 0;
                                    nextdir = string.Empty;
                                    break;
                                case ("NE"):
                                    // Type 9 cases do not set rotation, so the cell keeps its
                                    // default of 0.
                                    CPGrid[cellx, celly].terraintype = 9;
                                    nextdir = string.Empty;
                                    break;
                                default:
                                    CPGrid[cellx, celly].terraintype = 2; // it's a corner
                                    CPGrid[o.X, o.Y].rotation = 0;
                                    nextdir = string.Empty;
                                    break;
                            }
                            break;
                        // Mirror of the WS case: here the unmatched sides are W and S, and they
                        // are tested in that order.
                        case ("EN"):
                            if (cellx - 1 >= 0)
                            {
                                if (CPGrid[cellx - 1, celly].terrainheight > CPGrid[cellx, celly].terrainheight)
                                {
                                    nextdir = nextdir + "W";
                                }
                            }
                            if (celly - 1 >= 0)
                            {
                                if (CPGrid[cellx, celly - 1].terrainheight > CPGrid[cellx, celly].terrainheight)
                                {
                                    nextdir = nextdir + "S";
                                }
                            }
                            switch (nextdir)
                            {
                                case ("W"):
                                    CPGrid[cellx, celly].terraintype = 4; // it's diagonalish a
                                    CPGrid[o.X, o.Y].rotation = 180;
                                    nextdir = string.Empty;
                                    break;
                                case ("S"):
                                    CPGrid[cellx, celly].terraintype = 4; // it's diagonalish a
                                    CPGrid[o.X, o.Y].rotation = 270;
                                    nextdir = string.Empty;
                                    break;
                                case ("WS"):
                                    CPGrid[cellx, celly].terraintype = 9;
                                    nextdir = string.Empty;
                                    break;
                                default:
                                    CPGrid[cellx, celly].terraintype = 2; // it's a corner
                                    CPGrid[o.X, o.Y].rotation = 180;
                                    nextdir = string.Empty;
                                    break;
                            }
                            break;
                        // The unmatched sides are W and N, tested in that order; the corner
                        // fallback uses rotation 270.
                        case ("SE"):
                            if (cellx - 1 >= 0)
                            {
                                if (CPGrid[cellx - 1, celly].terrainheight > CPGrid[cellx, celly].terrainheight)
                                {
                                    nextdir = nextdir + "W";
                                }
                            }
                            if (celly + 1 <= y - 1)
                            {
                                if (CPGrid[cellx, celly + 1].terrainheight > CPGrid[cellx, celly].terrainheight)
                                {
                                    nextdir = nextdir + "N";
                                }
                            }
                            switch (nextdir)
                            {
                                case ("W"):
                                    CPGrid[cellx, celly].terraintype = 4; // it's diagonalish a
                                    CPGrid[o.X, o.Y].rotation = 0;
                                    nextdir = string.Empty;
                                    break;
                                case ("N"):
                                    CPGrid[cellx, celly].terraintype = 4; // it's diagonalish a
                                    CPGrid[o.X, o.Y].rotation = 270;
                                    nextdir = string.Empty;
                                    break;
                                case ("WN"):
                                    CPGrid[cellx, celly].terraintype = 9;
                                    nextdir = string.Empty;
                                    break;
                                default:
                                    CPGrid[cellx, celly].terraintype = 2; // it's a corner
                                    CPGrid[o.X, o.Y].rotation = 270;
                                    nextdir = string.Empty;
                                    break;
                            }
                            break;
                        // The unmatched sides are S and E, tested in that order; the corner
                        // fallback uses rotation 90.
                        case ("WN"):
                            if (celly - 1 >= 0)
                            {
                                if (CPGrid[cellx, celly - 1].terrainheight > CPGrid[cellx, celly].terrainheight)
                                {
                                    nextdir = nextdir + "S";
                                }
                            }
                            if (cellx + 1 <= x - 1)
                            {
                                if (CPGrid[cellx + 1, celly].terrainheight > CPGrid[cellx, celly].terrainheight)
                                {
                                    nextdir = nextdir + "E";
                                }
                            }
                            switch (nextdir)
                            {
                                case ("S"):
                                    CPGrid[cellx, celly].terraintype = 4; // it's diagonalish a
                                    CPGrid[o.X, o.Y].rotation = 90;
                                    nextdir = string.Empty;
                                    break;
                                case ("E"):
                                    CPGrid[cellx, celly].terraintype = 4; // it's diagonalish a
                                    CPGrid[o.X, o.Y].rotation = 180;
                                    nextdir = string.Empty;
                                    break;
                                case ("SE"):
                                    CPGrid[cellx, celly].terraintype = 9;
                                    nextdir = string.Empty;
                                    break;
                                default:
                                    CPGrid[cellx, celly].terraintype = 2; // it's a corner
                                    CPGrid[o.X, o.Y].rotation = 90;
                                    nextdir = string.Empty;
                                    break;
                            }
                            break;
                        // Opposite sides S and N match, so the cell lies in a run along y. If
                        // neither W nor E is higher, it becomes a straight piece with rotation 0.
                        case ("SN"):
                            if (cellx - 1 >= 0)
                            {
                                if (CPGrid[cellx - 1, celly].terrainheight > CPGrid[cellx, celly].terrainheight)
                                {
                                    nextdir = nextdir + "W";
                                }
                            }
                            if (cellx + 1 <= x - 1)
                            {
                                if (CPGrid[cellx + 1, celly].terrainheight > CPGrid[cellx, celly].terrainheight)
                                {
                                    nextdir = nextdir + "E";
                                }
                            }
                            switch (nextdir)
                            {
                                case ("W"):
                                    CPGrid[cellx, celly].terraintype = 4; // it's diagonalish a
                                    CPGrid[o.X, o.Y].rotation = 90;
                                    nextdir = string.Empty;
                                    break;
                                case ("E"):
                                    CPGrid[cellx, celly].terraintype = 4; // it's diagonalish a
                                    CPGrid[o.X, o.Y].rotation = 270;
                                    nextdir = string.Empty;
                                    break;
                                case ("WE"):
                                    CPGrid[cellx, celly].terraintype = 9;
                                    nextdir = string.Empty;
                                    break;
                                default:
                                    CPGrid[cellx, celly].terraintype = 5; // it's Straight
                                    CPGrid[o.X, o.Y].rotation = 0;
                                    nextdir = string.Empty;
                                    break;
                            }
                            break;
                        // Opposite sides W and E match, a run along x. If neither S nor N is
                        // higher, it becomes a straight piece turned 90 degrees.
                        case ("WE"):
                            if (celly - 1 >= 0)
                            {
                                if (CPGrid[cellx, celly - 1].terrainheight > CPGrid[cellx, celly].terrainheight)
                                {
                                    nextdir = nextdir + "S";
                                }
                            }
                            if (celly + 1 <= y - 1)
                            {
                                if (CPGrid[cellx, celly + 1].terrainheight > CPGrid[cellx, celly].terrainheight)
                                {
                                    nextdir = nextdir + "N";
                                }
                            }
                            switch (nextdir)
                            {
                                case ("S"):
                                    CPGrid[cellx, celly].terraintype = 4; // it's diagonalish a
                                    CPGrid[o.X, o.Y].rotation = 0;
                                    nextdir = string.Empty;
                                    break;
                                case ("N"):
                                    CPGrid[cellx, celly].terraintype = 4; // it's diagonalish a
                                    CPGrid[o.X, o.Y].rotation = 180;
                                    nextdir = string.Empty;
                                    break;
                                case ("SN"):
                                    CPGrid[cellx, celly].terraintype = 9;
                                    nextdir = string.Empty;
                                    break;
                                default:
                                    CPGrid[cellx, celly].terraintype = 5; // it's Straight
                                    CPGrid[o.X, o.Y].rotation = 90;
                                    nextdir = string.Empty;
                                    break;
                            }
                            break;
                        // Three sides match, so only N decides. If N is higher, the cell is flat
                        // (type 9); if N is lower or off-grid, it is type 4 with rotation 0.
                        // Example: cell 3, N 4 gives type 9; cell 3, N 1 gives type 4.
                        case ("WSE"):
                            if (celly + 1 <= y - 1)
                            {
                                if (CPGrid[cellx, celly + 1].terrainheight > CPGrid[cellx, celly].terrainheight)
                                {
                                    CPGrid[cellx, celly].terraintype = 9; // it's flat
                                }
                                else
                                {
                                    CPGrid[cellx, celly].terraintype = 4; // it's diagonalish
                                    CPGrid[o.X, o.Y].rotation = 0;
                                }
                            }
                            else
                            {
                                CPGrid[cellx, celly].terraintype = 4; // it's diagonalish
                                CPGrid[o.X, o.Y].rotation = 0;
                            }
                            break;
                        // Only E decides: if higher, type 9; if lower or off-grid, type 4 with
                        // rotation 90.
                        case ("WSN"):
                            if (cellx + 1 <= x - 1)
                            {
                                if (CPGrid[cellx + 1, celly].terrainheight > CPGrid[cellx, celly].terrainheight)
                                {
                                    CPGrid[cellx, celly].terraintype = 9; // it's flat
                                }
                                else
                                {
                                    CPGrid[cellx, celly].terraintype = 4; // it's diagonalish
                                    CPGrid[o.X, o.Y].rotation = 90;
                                }
                            }
                            else
                            {
                                CPGrid[cellx, celly].terraintype = 4; // it's diagonalish
                                CPGrid[o.X, o.Y].rotation = 90;
                            }
                            break;
                        // Only S decides: if higher, type 9; if lower or off-grid, type 4 with
                        // rotation 180.
                        case ("WEN"):
                            if (celly - 1 >= 0)
                            {
                                if (CPGrid[cellx, celly - 1].terrainheight > CPGrid[cellx, celly].terrainheight)
                                {
                                    CPGrid[cellx, celly].terraintype = 9; // it's flat
                                }
                                else
                                {
                                    CPGrid[cellx, celly].terraintype = 4; // it's diagonalish
                                    CPGrid[o.X, o.Y].rotation = 180;
                                }
                            }
                            else
                            {
                                CPGrid[cellx, celly].terraintype = 4; // it's diagonalish
                                CPGrid[o.X, o.Y].rotation = 180;
                            }
                            break;
                        // Only W decides: if higher, type 9; if lower or off-grid, type 4 with
                        // rotation 270.
                        case ("SEN"):
                            if (cellx - 1 >= 0)
                            {
                                if (CPGrid[cellx - 1, celly].terrainheight > CPGrid[cellx, celly].terrainheight)
                                {
                                    CPGrid[cellx, celly].terraintype = 9; // it's flat
                                }
                                else
                                {
                                    CPGrid[cellx, celly].terraintype = 4; // it's diagonalish
                                    CPGrid[o.X, o.Y].rotation = 270;
                                }
                            }
                            else
                            {
                                CPGrid[cellx, celly].terraintype = 4; // it's diagonalish
                                CPGrid[o.X, o.Y].rotation = 270;
                            }
                            break;
                    }
                }

            }

		GameObject block;

		// Placement must come last, because it reads the final height, type and rotation of each
		// cell.
		foreach(RectPoint p in grid)
		{
			int currentheight = CPGrid[p.X,p.Y].TerrainHeight;
			int currentType = CPGrid[p.X,p.Y].TerrainType;
			
			// Cells of height 0 get no object, so grid[p] keeps its default for them.
			if (currentheight >= 1)
			{
				// Type to prefab: 2 uses blockPrefab, 4 uses blockPrefab3, 5 uses blockPrefab5, 9
				// uses blockPrefab9, and 7 and 8 use blockPrefab7.
				if(currentType == 2)
				{
					block = prefab;
					block = Instantiate(block);
				}
				else if(currentType == 4)
				{
					block = prefab3;
					block = Instantiate(block);
				}
				else if(currentType == 5)
				{
					block = prefab5;
					block = Instantiate(block);
				}
				else if(currentType == 9)
				{
					block = prefab9;
					block = Instantiate(block);
				}
				else if(currentType == 8)
				{
					block = prefab7;			
					block = Instantiate(block);
				}
				else if(currentType == 7)
				{
					block = prefab7;			
					block = Instantiate(block);
				}
				else
				{
					// Fallback for any type not listed, such as the 0 or 1 kept by single-letter
					// cells. It logs the type and each side whose height matches, which for those
					// cells prints exactly one letter.
					Debug.Log (CPGrid[p.X,p.Y].terraintype);
					if (p.X - 1 >= 0)
					{
						if(CPGrid[p.X - 1, p.Y].terrainheight == CPGrid[p.X,p.Y].terrainheight)
						{
							Debug.Log ("W");
						}
					}
					if (p.Y - 1 >= 0)
					{
						if(CPGrid[p.X , p.Y - 1].terrainheight == CPGrid[p.X,p.Y].terrainheight)
						{
							Debug.Log ("s");
						}
					}
					if (p.X + 1 <= x - 1)
					{
						if(CPGrid[p.X + 1 , p.Y].terrainheight == CPGrid[p.X,p.Y].terrainheight)
						{
							Debug.Log ("e");
						}
					}
					if (p.Y + 1 <= y - 1)
					{
						if(CPGrid[p.X , p.Y + 1].terrainheight == CPGrid[p.X,p.Y].terrainheight)
						{
							Debug.Log ("n");
						}
					}

					block = prefab9;
					block = Instantiate(block);

					// The red tint marks fallback cells in the scene.
					block.renderer.material.color = Color.red;
				}
				
				// Read per cell; the 90 given at declaration is always replaced here before use.
				rotation = CPGrid[p.X,p.Y].rotation;
				
				block.transform.parent = gridRoot.transform;
				// map[p] is local to gridRoot, so cell (X, Y) sits at X * 30 along x and Y * 30
				// along z, in the map's layout.
				block.transform.localPosition = map[p];
				// This sets world rotation about Y only, so the block stays upright whatever
				// gridRoot's own rotation.
				block.transform.rotation = Quaternion.Euler(new Vector3(0, rotation, 0));
				// Translate moves in the block's own space, but since the block is turned only
				// about Y its up is world up. A height of 2 lifts the block 20 units.
				block.transform.Translate(0, currentheight * 10, 0);

				// The grid keeps the placed instance for each raised cell.
				grid[p] = block;
			}
			
			mapsize++;
		}
    
    }
}
