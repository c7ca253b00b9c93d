/*
 * Generates a terraced tile map on a 50 by 30 rectangular grid when the component starts.
 * BuildGrid picks six targets, one in each band of a 3 by 2 split of the grid, and chains A* paths
 * from the left edge through them. Around each target it piles 25 random 5 by 5 raises of height
 * into a per-cell CellInformation array. A second pass compares each cell's height with its four
 * neighbours to choose a terrain type and Y rotation. A last pass clones a prefab for every cell
 * of height one or more, colours it by height, parents it under gridRoot and places it from the 3D
 * map. All state flows through the local cellInformationPair array, so the passes must run in this
 * order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Gamelogic.Grids;
using UnityEngine;

//Creates a Grid and fills it with Objects(Dungeon Generator)
public class RectWorld_Edits11 : GLMonoBehaviour
{
    /// <summary>
    /// Public prefab slots. BuildGrid clones blockPrefab for type 2 cells, blockPrefab3 for type 4,
    /// blockPrefab5 for type 5, blockPrefab7 for types 7 and 8 and any other type, and blockPrefab9
    /// for type 9.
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
    /// Parent of every spawned tile. Map positions are applied as local positions under it, so
    /// moving this object moves the whole map.
    /// </summary>
    public GameObject gridRoot;
    /// <summary>
    /// Holds the spawned clone for each cell. Only cells raised to height one or more are assigned
    /// one.
    /// </summary>
    private RectGrid<GameObject> grid;

    /// <summary>
    /// Turns a grid point into a 3D position on the XZ plane. It is built in BuildGrid before any
    /// tile is placed.
    /// </summary>
    private IMap3D<RectPoint> map;

    /// <summary>
    /// Unity calls Start once before the first frame, so the whole map is generated in this single
    /// call.
    /// </summary>
    public void Start()
    {
        BuildGrid();
    }

    /*
     * THis is a dungeon generator, it creates a dungeon by filling an array with objects
     * */
    private void BuildGrid()
    {
        int cellIndex = 0;
        // Holds the Y angle of the tile being placed. The starting 90 is replaced by the cell's
        // own rotation before each use.
        float rotation = 90;
        const int GRID_WIDTH = 50;			//Grid Width
        const int GRID_HEIGHT = 30;			//Grid Height
        // Also serves as the half-width of the square in which hill centres are drawn around each
        // target.
        const int offSetEdges = 7;			//Specifies the offset from the egdes
        // Used as the cell size passed to RectMap, so neighbouring tile centres end up 30 units
        // apart.
        const int moveModifier = 30;		//Specifies a move modifier, to spread objects out more
        const int CELLS_IN_HORZ = 3;		//Number of Cells Horizantally
        const int CELLS_IN_VERT = 2;		//Number of Cells Vertically
        const int CELLS_WIDTH_ADDITIONAL = 7; //Extra width for cells
        // Used as a square radius. Hills reach CELL_HEIGHT_ADDITIONAL + 1 = 2 cells from their
        // centre in X and Y, which gives 5 by 5 patches.
        const int CELL_HEIGHT_ADDITIONAL = 1; //Extra height for cells
        // Local aliases for the prefab fields. Only tempPrefab is reassigned: first to a chosen
        // prefab, then to its clone.
        GameObject tempPrefab = blockPrefab;
        GameObject pathSlopePrefab = blockPrefab2;
        GameObject pathSlopePrefab2 = blockPrefab3;
        GameObject pathSlopePrefab3 = blockPrefab4;
        GameObject pathSlopePrefab4 = blockPrefab5;
        GameObject pathSlopePrefab5 = blockPrefab6;
        GameObject pathStoneTile = blockPrefab7;
        GameObject pathStoneTile2 = blockPrefab8;
        GameObject pathStoneTile2Stone = blockPrefab9;

        grid = RectGrid<GameObject>.Rectangle(GRID_WIDTH, GRID_HEIGHT);				//Rectangle grid defined
        map = new RectMap(new Vector2(moveModifier,moveModifier)).To3DXZ();	//3D Grid Definition

        // One record per cell, indexed [x, y] with the same bounds as the grid, so any grid point
        // indexes it directly.
        CellInformation[,] cellInformationPair = new CellInformation[GRID_WIDTH, GRID_HEIGHT];

        int index = 0;
        // Every record starts flat at height 0 and off any path. The later passes only ever add
        // height.
        foreach (var p in grid)
        {
            cellInformationPair[p.X, p.Y] = new CellInformation();
            cellInformationPair[p.X, p.Y].terrainheight = 0;
            cellInformationPair[p.X, p.Y].onPath = false;
            cellInformationPair[p.X, p.Y].end = false;
            cellInformationPair[p.X, p.Y].onOtherPath = false;
            cellInformationPair[p.X, p.Y].needsLadder = false;
            index++;
        }

        // Only the first CELLS_IN_HORZ entries are written and read. Each holds the right edge of
        // one horizontal band.
        int[] gridWidthPositions = new int[CELLS_IN_HORZ * 10];

        index = 0;
        int print = 10;
        //Spacing of objects, overwrite gridWidthPositions
        for (int i = 0; i < CELLS_IN_HORZ; i++)
        {
            // Integer division gives 50 / 3 = 16, so the band edges are 16, 32 and 48. Columns 48
            // and 49 lie in no band.
            gridWidthPositions[index] = GRID_WIDTH / CELLS_IN_HORZ * (index + 1);
            // The print flag lets this log fire only on the first pass, so it reports 16.
            if (print == 10)
            {
                Debug.Log("THIS MESSAGE NEEDS TO BE READ: " + gridWidthPositions[index]);
                print = 1000;
            }
            index++;

        }

        int[] gridHeightPositions = new int[CELLS_IN_VERT * 10];
        index = 0;

        for (int i = 0; i < CELLS_IN_VERT; i++)
        {
            // Band edges for rows: 30 / 2 = 15, which gives edges 15 and 30.
            gridHeightPositions[index] = GRID_HEIGHT / CELLS_IN_VERT * (index + 1);
            index++;

        }

        index = 0;
        int vertIndex = 0;
        int horzIndex = 0;

        // The first path starts at column 0 in the middle row, (0, 15).
        RectPoint firstPoint = new RectPoint(0, GRID_HEIGHT / 2);

        // The outer loop goes over the 3 horizontal bands and the inner loop over the 2 vertical
        // bands, which gives six targets from left to right.
        for (int i = 0; i < CELLS_IN_HORZ; i++)
        {
            // Each horizontal band starts again at the lower vertical band.
            vertIndex = 0;

            for (int j = 0; j < CELLS_IN_VERT; j++)
            {
                // Random X lies inside horizontal band horzIndex, kept offSetEdges cells from
                // both band edges. With GRID_WIDTH 50 and three bands of 16, band 0 gives
                // Range(16-16+7, 16-7) = Range(7, 9), so X is 7 or 8, because the int overload of
                // Random.Range excludes its upper bound.
                int randomX = UnityEngine.Random.Range(gridWidthPositions[horzIndex] - GRID_WIDTH / CELLS_IN_HORZ + offSetEdges, gridWidthPositions[horzIndex] - offSetEdges);
                // Random Y lies inside vertical band vertIndex, kept offSetEdges from its edges.
                // With GRID_HEIGHT 30 and two bands of 15, band 0 gives Range(15-15+7, 15-7) =
                // Range(7, 8), so Y is always 7, and band 1 gives Range(22, 23), so Y is always
                // 22.
                int randomY = UnityEngine.Random.Range(gridHeightPositions[vertIndex] - GRID_HEIGHT / CELLS_IN_VERT + offSetEdges, gridHeightPositions[vertIndex] - offSetEdges);

                // Each path starts where the previous one ended, because firstPoint is moved
                // below. The route runs from (0, 15) to the lower target of band 0, then its upper
                // target, then on through bands 1 and 2. Band 1 targets have X 23 or 24, and band
                // 2 targets have X 39 or 40.
                RectPoint currentPoint = new RectPoint(randomX, randomY);
                IEnumerable<RectPoint> pointList = Algorithms.AStar(grid, firstPoint, currentPoint);

                cellIndex = 0;

                int count = 0;
                // Each point on the path is marked as path. Then every grid cell gets a small
                // chance to start a side path from it.
                foreach (var p in pointList)
                {
                    int x = 0;
                    // Type 1 does not last. The classification pass below assigns a type to every
                    // cell, because every possible direction string has a case.
                    cellInformationPair[p.X, p.Y].TerrainType = 1;
                    cellInformationPair[p.X, p.Y].onPath = true;
                    foreach (var r in grid)
                    {
                        bool addRoot = false;
                        int rootX = r.X;
                        int rootY = r.Y;
                        bool addOther = false;


                        // The int overload excludes 150000, so each cell passes with odds of 10 in
                        // 150000, or 1 in 15000. Over 1500 cells that is about 0.1 side paths per
                        // path point, so a 20-point path starts about two.
                        int shouldIPath = UnityEngine.Random.Range(0, 150000);
                        if (shouldIPath < 10)
                        {
                            addOther = true;
                            count++;
                        }
                        int pX = p.X;
                        int pY = p.Y;

                        if (rootX <= pX + CELL_HEIGHT_ADDITIONAL && rootX >= pX - CELL_HEIGHT_ADDITIONAL && rootY <= pY + CELL_HEIGHT_ADDITIONAL && rootY >= pY - CELL_HEIGHT_ADDITIONAL)
                        {
                            addRoot = true;
                        }

                        if (addRoot)
                        {

                        }
                        if (addOther)
                        {
                            RectPoint test = new RectPoint(r.X, r.Y);
                            // The side path runs from the drawn cell straight to the same column
                            // at the target's row. Its cells are flagged onOtherPath, not onPath.
                            RectPoint finishTest = new RectPoint(r.X, randomY);
                            IEnumerable<RectPoint> pointListTest = Algorithms.AStar(grid, test, finishTest);
                            foreach (var f in pointListTest)
                            {

                                cellInformationPair[f.X, f.Y].onOtherPath = true;
                            }
                        }
                        x++;

                    }
                    cellIndex++;
                }
                firstPoint = currentPoint;

                // Raises 25 overlapping hills around this target. Heights add up, so cells near a
                // target can climb several levels, and 6 targets give 150 hills in all.
                for (int h = 0; h < 25; h++)
                {
                    cellIndex = 0;
                    // Because the upper bounds are exclusive, the centre falls from 7 below to 6
                    // above the target. For target (7, 7) this gives columns and rows 0 to 13; for
                    // a row-22 target it gives rows 15 to 28.
                    int randomHeightX = UnityEngine.Random.Range(randomX - offSetEdges, randomX + offSetEdges);
                    int randomHeightY = UnityEngine.Random.Range(randomY - offSetEdges, randomY + offSetEdges);

                    RectPoint hillCentre = new RectPoint(randomHeightX, randomHeightY);

                    // The scan visits only grid cells, so a hill near an edge is clipped instead
                    // of indexing outside the array.
                    foreach (var r in grid)
                    {

                        bool raise = false;

                        int rootX = r.X;
                        int rootY = r.Y;

                        int upperX = hillCentre.X;
                        int upperY = hillCentre.Y;

                        // Keeps cells within 2 of the centre on both axes. With centre (5, 5), the
                        // cells from (3, 3) to (7, 7) each gain one level.
                        if (rootX <= upperX + (CELL_HEIGHT_ADDITIONAL + 1) && rootX >= upperX - (CELL_HEIGHT_ADDITIONAL + 1) && rootY <= upperY + (CELL_HEIGHT_ADDITIONAL + 1) && rootY >= upperY - (CELL_HEIGHT_ADDITIONAL + 1))
                        {
                            raise = true;
                        }
                        if (raise)
                        {
                            cellInformationPair[r.X, r.Y].terrainheight++;
                        }
                        cellIndex++;
                    }
                }
                vertIndex++;
            }
            horzIndex++;
        }

        // Classification pass. It reads only final heights, so it must come after all hills are
        // raised.
        cellIndex = 0;
        foreach (var r in grid)
        {
            int rootX = r.X;
            int rootY = r.Y;

            // Neighbours of equal height are appended in the fixed order W, S, E, N, so each set
            // of neighbours maps to exactly one string. The case labels below depend on that
            // order.
            string directions = string.Empty;
            int neighbourCount = 0;

            // Neighbours outside the grid are skipped and count as not equal. Border cells can
            // therefore only match cases built from their on-grid neighbours.
            if ((rootX - 1) >= 0)
            {
                neighbourCount++;
                if (cellInformationPair[rootX - 1, rootY].terrainheight == cellInformationPair[rootX, rootY].terrainheight)
                {
                    directions += "W";
                }
            }
            if ((rootY - 1) >= 0)
            {
                neighbourCount++;
                if (cellInformationPair[rootX, rootY - 1].terrainheight == cellInformationPair[rootX, rootY].terrainheight)
                {
                    directions += "S";
                }
            }
            if ((rootX + 1) <= GRID_WIDTH - 1)
            {
                neighbourCount++;
                if (cellInformationPair[rootX + 1, rootY].terrainheight == cellInformationPair[rootX, rootY].terrainheight)
                {
                    directions += "E";
                }
            }
            if ((rootY + 1) <= GRID_HEIGHT - 1)
            {
                neighbourCount++;
                if (cellInformationPair[rootX, rootY + 1].terrainheight == cellInformationPair[rootX, rootY].terrainheight)
                {
                    directions += "N";
                }
            }

            string facing = string.Empty;

            // A cell with no equal neighbour becomes type 8, all four equal becomes type 9, and
            // exactly one equal becomes type 7. These cells keep rotation 0 because their cases
            // never set it.
            switch (directions)
            {
                case "":
                    cellInformationPair[rootX, rootY].terraintype = 8;
                    break;
                case "WSEN":
                    cellInformationPair[rootX, rootY].terraintype = 9;
                    break;
                case "W":
                    cellInformationPair[rootX, rootY].terraintype = 7;
                    break;
                case "S":

                    cellInformationPair[rootX, rootY].terraintype = 7;

                    break;

                case "E":
                    cellInformationPair[rootX, rootY].terraintype = 7;
                    break;

                case "N":
                    cellInformationPair[rootX, rootY].terraintype = 7;
                    break;

                // Two adjacent equal sides: the code checks whether the other two sides rise.
                // Example: height 1 with W 1, S 1, E 0 and N 2 gives directions WS and facing N,
                // so type 4 at 90 degrees. If both sides rise the cell is type 9; if neither rises
                // it is type 2.
                case "WS":
                    if ((rootY + 1) <= GRID_HEIGHT - 1)
                    {
                        if (cellInformationPair[rootX, rootY + 1].terrainheight > cellInformationPair[rootX, rootY].terrainheight)
                        {
                            facing += "N";
                        }
                    }
                    if ((rootX + 1) <= GRID_WIDTH - 1)
                    {
                        if (cellInformationPair[rootX + 1, rootY].terrainheight > cellInformationPair[rootX, rootY].terrainheight)
                        {
                            facing += "E";
                        }
                    }
                    // North is appended before east, so both rising reads NE.
                    switch (facing)
                    {
                        case "N":
                            cellInformationPair[rootX, rootY].terraintype = 4;
                            cellInformationPair[r.X, r.Y].rotation = 90;
                            facing = string.Empty;
                            break;
                        case "E":
                            cellInformationPair[rootX, rootY].terraintype = 4;
                            cellInformationPair[r.X, r.Y].rotation = 0;
                            facing = string.Empty;
                            break;
                        case "NE":
                            cellInformationPair[rootX, rootY].terraintype = 9;
                            facing = string.Empty;
                            break;
                        default:
                            cellInformationPair[rootX, rootY].terraintype = 2;
                            cellInformationPair[r.X, r.Y].rotation = 0;
                            facing = string.Empty;
                            break;
                    }

                    break;


                // Mirror of WS. West and south are tested and appended W then S, so both rising
                // reads WS.
                case "EN":
                    if ((rootX - 1) >= 0)
                    {
                        if (cellInformationPair[rootX - 1, rootY].terrainheight > cellInformationPair[rootX, rootY].terrainheight)
                        {
                            facing += "W";
                        }
                    }
                    if ((rootY - 1) >= 0)
                    {
                        if (cellInformationPair[rootX, rootY - 1].terrainheight > cellInformationPair[rootX, rootY].terrainheight)
                        {
                            facing += "S";
                        }
                    }
                    switch (facing)
                    {
                        case "W":
                            cellInformationPair[rootX, rootY].terraintype = 4;
                            cellInformationPair[r.X, r.Y].rotation = 180;
                            facing = string.Empty;
                            break;
                        case "S":
                            cellInformationPair[rootX, rootY].terraintype = 4;
                            cellInformationPair[r.X, r.Y].rotation = 270;
                            facing = string.Empty;
                            break;
                        case "WS":
                            cellInformationPair[rootX, rootY].terraintype = 9;
                            facing = string.Empty;
                            break;
                        default:
                            cellInformationPair[rootX, rootY].terraintype = 2;
                            cellInformationPair[r.X, r.Y].rotation = 180;
                            facing = string.Empty;
                            break;
                    }
                    break;


                // West is tested before north, so both rising reads WN.
                case "SE":
                    if ((rootX - 1) >= 0)
                    {
                        if (cellInformationPair[rootX - 1, rootY].terrainheight > cellInformationPair[rootX, rootY].terrainheight)
                        {
                            facing += "W";
                        }
                    }
                    if ((rootY + 1) <= GRID_HEIGHT - 1)
                    {
                        if (cellInformationPair[rootX, rootY + 1].terrainheight > cellInformationPair[rootX, rootY].terrainheight)
                        {
                            facing += "N";
                        }
                    }
                    switch (facing)
                    {
                        case "W":
                            cellInformationPair[rootX, rootY].terraintype = 4;
                            cellInformationPair[r.X, r.Y].rotation = 0;
                            facing = string.Empty;
                            break;
                        case "N":
                            cellInformationPair[rootX, rootY].terraintype = 4;
                            cellInformationPair[r.X, r.Y].rotation = 270;
                            facing = string.Empty;
                            break;
                        case "WN":
                            cellInformationPair[rootX, rootY].terraintype = 9;
                            facing = string.Empty;
                            break;
                        default:
                            cellInformationPair[rootX, rootY].terraintype = 2;
                            cellInformationPair[r.X, r.Y].rotation = 270;
                            facing = string.Empty;
                            break;
                    }
                    break;


                // South is tested before east, so both rising reads SE.
                case "WN":
                    if ((rootY - 1) >= 0)
                    {
                        if (cellInformationPair[rootX, rootY - 1].terrainheight > cellInformationPair[rootX, rootY].terrainheight)
                        {
                            facing += "S";
                        }
                    }
                    if ((rootX + 1) <= GRID_WIDTH - 1)
                    {
                        if (cellInformationPair[rootX + 1, rootY].terrainheight > cellInformationPair[rootX, rootY].terrainheight)
                        {
                            facing += "E";
                        }
                    }
                    switch (facing)
                    {
                        case "S":
                            cellInformationPair[rootX, rootY].terraintype = 4;
                            cellInformationPair[r.X, r.Y].rotation = 90;
                            facing = string.Empty;
                            break;
                        case "E":
                            cellInformationPair[rootX, rootY].terraintype = 4;
                            cellInformationPair[r.X, r.Y].rotation = 180;
                            facing = string.Empty;
                            break;
                        case "SE":
                            cellInformationPair[rootX, rootY].terraintype = 9;
                            facing = string.Empty;
                            break;
                        default:
                            cellInformationPair[rootX, rootY].terraintype = 2;
                            cellInformationPair[r.X, r.Y].rotation = 90;
                            facing = string.Empty;
                            break;
                    }
                    break;


                // Opposite equal sides, north and south: the tests look at west and east. Neither
                // rising gives type 5 at 0 degrees, and both rising gives type 9.
                case "SN":
                    if ((rootX - 1) >= 0)
                    {
                        if (cellInformationPair[rootX - 1, rootY].terrainheight > cellInformationPair[rootX, rootY].terrainheight)
                        {
                            facing += "W";
                        }
                    }
                    if ((rootX + 1) <= GRID_WIDTH - 1)
                    {
                        if (cellInformationPair[rootX + 1, rootY].terrainheight > cellInformationPair[rootX, rootY].terrainheight)
                        {
                            facing += "E";
                        }
                    }
                    switch (facing)
                    {
                        case "W":
                            cellInformationPair[rootX, rootY].terraintype = 4;
                            cellInformationPair[r.X, r.Y].rotation = 90;
                            facing = string.Empty;
                            break;
                        case "E":
                            cellInformationPair[rootX, rootY].terraintype = 4;
                            cellInformationPair[r.X, r.Y].rotation = 270;
                            facing = string.Empty;
                            break;
                        case "WE":
                            cellInformationPair[rootX, rootY].terraintype = 9;
                            facing = string.Empty;
                            break;
                        default:
                            cellInformationPair[rootX, rootY].terraintype = 5;
                            cellInformationPair[r.X, r.Y].rotation = 0;
                            facing = string.Empty;
                            break;
                    }
                    break;


                // Same as SN turned a quarter. The tests look at south and north, and neither
                // rising gives type 5 at 90 degrees.
                case "WE":
                    if ((rootY - 1) >= 0)
                    {
                        if (cellInformationPair[rootX, rootY - 1].terrainheight > cellInformationPair[rootX, rootY].terrainheight)
                        {
                            facing += "S";
                        }
                    }
                    if ((rootY + 1) <= GRID_HEIGHT - 1)
                    {
                        if (cellInformationPair[rootX, rootY + 1].terrainheight > cellInformationPair[rootX, rootY].terrainheight)
                        {
                            facing += "N";
                        }
                    }
                    switch (facing)
                    {
                        case "S":
                            cellInformationPair[rootX, rootY].terraintype = 4;
                            cellInformationPair[r.X, r.Y].rotation = 0;
                            facing = string.Empty;
                            break;
                        case "N":
                            cellInformationPair[rootX, rootY].terraintype = 4;
                            cellInformationPair[r.X, r.Y].rotation = 180;
                            facing = string.Empty;
                            break;
                        case "SN":
                            cellInformationPair[rootX, rootY].terraintype = 9;
                            facing = string.Empty;
                            break;
                        default:
                            cellInformationPair[rootX, rootY].terraintype = 5;
                            cellInformationPair[r.X, r.Y].rotation = 90;
                            facing = string.Empty;
                            break;
                    }
                    break;
                // Three equal sides leave one side to test. If north rises the cell is type 9.
                // Otherwise, including when north is off the grid, it is type 4 at 0 degrees.
                case "WSE":
                    if ((rootY + 1) <= GRID_HEIGHT - 1)
                    {
                        if (cellInformationPair[rootX, rootY + 1].terrainheight > cellInformationPair[rootX, rootY].terrainheight)
                        {
                            cellInformationPair[rootX, rootY].terraintype = 9;
                        }
                        else {
                            cellInformationPair[rootX, rootY].terraintype = 4;
                            cellInformationPair[r.X, r.Y].rotation = 0;
                        }
                    }
                    else {
                        cellInformationPair[rootX, rootY].terraintype = 4;
                        cellInformationPair[r.X, r.Y].rotation = 0;
                    }
                    break;
                // Only east is tested here. Rising gives type 9; otherwise the cell is type 4 at
                // 90 degrees.
                case "WSN":
                    if ((rootX + 1) <= GRID_WIDTH - 1)
                    {
                        if (cellInformationPair[rootX + 1, rootY].terrainheight > cellInformationPair[rootX, rootY].terrainheight)
                        {
                            cellInformationPair[rootX, rootY].terraintype = 9;
                        }
                        else {
                            cellInformationPair[rootX, rootY].terraintype = 4;
                            cellInformationPair[r.X, r.Y].rotation = 90;
                        }
                    }
                    else {
                        cellInformationPair[rootX, rootY].terraintype = 4;
                        cellInformationPair[r.X, r.Y].rotation = 90;
                    }
                    break;
                // Only south is tested here. Rising gives type 9; otherwise the cell is type 4 at
                // 180 degrees.
                case "WEN":
                    if ((rootY - 1) >= 0)
                    {
                        if (cellInformationPair[rootX, rootY - 1].terrainheight > cellInformationPair[rootX, rootY].terrainheight)
                        {
                            cellInformationPair[rootX, rootY].terraintype = 9;
                        }
                        else {
                            cellInformationPair[rootX, rootY].terraintype = 4;
                            cellInformationPair[r.X, r.Y].rotation = 180;
                        }
                    }
                    else
                    {
                        cellInformationPair[rootX, rootY].terraintype = 4;
                        cellInformationPair[r.X, r.Y].rotation = 180;
                    }
                    break;
                // Only west is tested here. Rising gives type 9; otherwise the cell is type 4 at
                // 270 degrees.
                case "SEN":
                    if ((rootX - 1) >= 0)
                    {
                        if (cellInformationPair[rootX - 1, rootY].terrainheight > cellInformationPair[rootX, rootY].terrainheight)
                        {
                            cellInformationPair[rootX, rootY].terraintype = 9;
                        }
                        else {
                            cellInformationPair[rootX, rootY].terraintype = 4;
                            cellInformationPair[r.X, r.Y].rotation = 270;
                        }
                    }
                    else {
                        cellInformationPair[rootX, rootY].terraintype = 4;
                        cellInformationPair[r.X, r.Y].rotation = 270;
                    }
                    break;
            }
        }

        // Spawn pass. It runs only after every cell has its final height, type and rotation.
        foreach (var r in grid)
        {

            int mapHeight = cellInformationPair[r.X, r.Y].TerrainHeight;
            int mapTerrain = cellInformationPair[r.X, r.Y].TerrainType;

            // Cells left at height 0 get no tile and no grid entry.
            if (mapHeight >= 1)
            {

                if (mapTerrain == 2)
                {
                    tempPrefab = blockPrefab;
                    // Instantiate returns the clone, which replaces the prefab reference so only
                    // the copy is coloured and placed.
                    tempPrefab = Instantiate(tempPrefab);
                    Debug.Log(cellInformationPair[r.X, r.Y].terrainheight);
                    // Colour shows the height level: 1 is red, 2 green, 3 blue, and 4 or more
                    // white. Every branch below follows the same scheme.
                    switch (cellInformationPair[r.X, r.Y].terrainheight)
                    {
                        case 1:
                            tempPrefab.renderer.material.color = Color.red;
                            break;
                        case 2:
                            tempPrefab.renderer.material.color = Color.green;
                            break;
                        case 3:
                            tempPrefab.renderer.material.color = Color.blue;
                            break;
                        default:
                            tempPrefab.renderer.material.color = Color.white;
                            break;
                    }
                }
                else if (mapTerrain == 4)
                {
                    tempPrefab = pathSlopePrefab2;
                    tempPrefab = Instantiate(tempPrefab);
                    switch (cellInformationPair[r.X, r.Y].terrainheight)
                    {
                        case 1:
                            tempPrefab.renderer.material.color = Color.red;
                            break;
                        case 2:
                            tempPrefab.renderer.material.color = Color.green;
                            break;
                        case 3:
                            tempPrefab.renderer.material.color = Color.blue;
                            break;
                        default:
                            tempPrefab.renderer.material.color = Color.white;
                            break;
                    }
                }
                else if (mapTerrain == 5)
                {
                    tempPrefab = pathSlopePrefab4;
                    tempPrefab = Instantiate(tempPrefab);
                    switch (cellInformationPair[r.X, r.Y].terrainheight)
                    {
                        case 1:
                            tempPrefab.renderer.material.color = Color.red;
                            break;
                        case 2:
                            tempPrefab.renderer.material.color = Color.green;
                            break;
                        case 3:
                            tempPrefab.renderer.material.color = Color.blue;
                            break;
                        default:
                            tempPrefab.renderer.material.color = Color.white;
                            break;
                    }
                }
                else if (mapTerrain == 9)
                {
                    tempPrefab = pathStoneTile2Stone;
                    tempPrefab = Instantiate(tempPrefab);
                    switch (cellInformationPair[r.X, r.Y].terrainheight)
                    {
                        case 1:
                            tempPrefab.renderer.material.color = Color.red;
                            break;
                        case 2:
                            tempPrefab.renderer.material.color = Color.green;
                            break;
                        case 3:
                            tempPrefab.renderer.material.color = Color.blue;
                            break;
                        default:
                            tempPrefab.renderer.material.color = Color.white;
                            break;
                    }
                }
                else if (mapTerrain == 8)
                {
                    // Types 8 and 7 share the same prefab and differ only in how they were
                    // classified.
                    tempPrefab = pathStoneTile;
                    tempPrefab = Instantiate(tempPrefab);
                    switch (cellInformationPair[r.X, r.Y].terrainheight)
                    {
                        case 1:
                            tempPrefab.renderer.material.color = Color.red;
                            break;
                        case 2:
                            tempPrefab.renderer.material.color = Color.green;
                            break;
                        case 3:
                            tempPrefab.renderer.material.color = Color.blue;
                            break;
                        default:
                            tempPrefab.renderer.material.color = Color.white;
                            break;
                    }
                }
                else if (mapTerrain == 7)
                {
                    tempPrefab = pathStoneTile;
                    tempPrefab = Instantiate(tempPrefab);
                    switch (cellInformationPair[r.X, r.Y].terrainheight)
                    {
                        case 1:
                            tempPrefab.renderer.material.color = Color.red;
                            break;
                        case 2:
                            tempPrefab.renderer.material.color = Color.green;
                            break;
                        case 3:
                            tempPrefab.renderer.material.color = Color.blue;
                            break;
                        default:
                            tempPrefab.renderer.material.color = Color.white;
                            break;
                    }
                }
                else
                {
                    // Logs the unmatched type. Such a cell is drawn with pathStoneTile in red,
                    // whatever its height.
                    Debug.Log(cellInformationPair[r.X, r.Y].terraintype);
                    tempPrefab = pathStoneTile;
                    tempPrefab = Instantiate(tempPrefab);
                    tempPrefab.renderer.material.color = Color.red;

                }

                // Converts the int field to float. Cells of types 7, 8 and 9 still hold the
                // field's default of 0.
                rotation = cellInformationPair[r.X, r.Y].rotation;


                tempPrefab.transform.parent = gridRoot.transform;
                // Applied as a local position, so it is relative to gridRoot set just above.
                tempPrefab.transform.localPosition = map[r];
                // Rotation is set before the lift. Since it only turns about Y, the Translate
                // below still moves straight up.
                tempPrefab.transform.rotation = UnityEngine.Quaternion.Euler(new Vector3(0, rotation, 0));
                // Translate moves along the tile's own axes. Each height level lifts the tile 10
                // units, so height 3 sits 30 units up.
                tempPrefab.transform.Translate(0, mapHeight * 10, 0);

                // Stores the clone, not the prefab, so grid entries refer to objects in the scene.
                grid[r] = tempPrefab;
            }

            cellIndex++;
        }
    }
    //A cell Information class that is used throughout generation, it saves 
    //A cells object type, its coordinates, and if it is a path, stair, etc.
    public class CellInformation
    {
        public int cellX;
        public int cellY;
        public bool onPath;
        public int classType;
        public bool end;
        public bool onOtherPath;
        /// <summary>
        /// Read and written both directly and through TerrainType; both name the same value.
        /// </summary>
        public int terraintype;

        public bool needsLadder;
        /// <summary>
        /// Y angle in degrees applied to the spawned tile. It stays 0 unless the classification
        /// pass sets it.
        /// </summary>
        public int rotation;
        /// <summary>
        /// Number of hills covering the cell. A value of 0 means no tile is spawned for it.
        /// </summary>
        public int terrainheight;

        public int TerrainType
        {
            get {

                return terraintype;
            }
            set {
                terraintype = value;
            }
        }

        /// <summary>
        /// Plain wrapper over terrainheight with no checks. The spawn pass reads height through it,
        /// but the switches read the field.
        /// </summary>
        public int TerrainHeight {
            get {
                return terrainheight; 
            }
            set {
                terrainheight = value;
            }
        }
    }
}
