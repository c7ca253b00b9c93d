/*
 * Builds two 7 by 7 checkerboard grids of Cell prefabs under the same root. The second grid uses
 * cells twice the size, 80 by 80. Both builders assign the single map field, so after Start the
 * map is the one made for the large grid. Update uses that map and toggles highlights only in
 * largegrid. BuildGrid must run before BuildLargeGrid, because the large grid's map aligns to
 * grid.
 */
using Gamelogic.Grids;
using UnityEngine;

public class RectTestCopy : GLMonoBehaviour {
    public Cell cellPrefab;

    public GameObject root;

    private RectGrid<Cell> grid;
    private RectGrid<Cell> largegrid;
    private IMap3D<RectPoint> map;
    private readonly Vector2 CellDimensions = new Vector2(40, 40);

    public void Start() {
        BuildGrid();
        // Runs second, so its map replaces the one from BuildGrid and is the one clicks use.
        BuildLargeGrid();
    }

    public void Update() {
        if (Input.GetMouseButtonDown(0)) {
            var mousePos = Input.mousePosition;
            
            var worldPos = ExampleUtils.ScreenToWorld_NGUI(root, mousePos);
            // map here is the 80 by 80 map, so the point found refers to the large grid's layout.
            var gridPos = map[worldPos];

            // Only largegrid is checked, so cells of the small grid never toggle.
            if (largegrid.Contains(gridPos)) {
                largegrid[gridPos].HighlightOn = !largegrid[gridPos].HighlightOn;
            }
        }
    }
    
    private void BuildGrid() {
            grid = RectGrid<Cell>
                .BeginShape()
                .CheckerBoard(7, 7)
                .EndShape();

            map = new RectMap(CellDimensions)
                .AnchorCellMiddleCenter()
                .WithWindow(ExampleUtils.ScreenRect)
                .AlignMiddleCenter(grid)
                .To3DXY();

            foreach (var p in grid) {
                //Instantiate a cell
                var cell = Instantiate(cellPrefab);

                //Get its position
                var position = map[p];

                //Parent, scale and position the cell
                cell.transform.parent = root.transform;
                cell.transform.localScale = Vector3.one;
                cell.transform.localPosition = position;

                //Set cell properties
                cell.SetColor(ExampleUtils.colors[p.GetColor4()]);
                cell.SetText("(" + p.X + ", " + p.Y + ")");

                //Add the cell
                grid[p] = cell;
            }
        }
    
    /// <summary>
    /// Follows the same steps as BuildGrid but fills largegrid, and overwrites map with a doubled
    /// cell size.
    /// </summary>
    private void BuildLargeGrid() {
            largegrid = RectGrid<Cell>
                .BeginShape()
                .CheckerBoard(7, 7)
                .EndShape();

            // CellDimensions * 2 gives 80 by 80. The map still centers on grid, which is built
            // with the same checkerboard shape.
            map = new RectMap(CellDimensions * 2)
                .AnchorCellMiddleCenter()
                .WithWindow(ExampleUtils.ScreenRect)
                .AlignMiddleCenter(grid)
                .To3DXY();

            foreach (var p in largegrid) {
                //Instantiate a cell
                var cell = Instantiate(cellPrefab);

                //Get its position
                var position = map[p];

                //Parent, scale and position the cell
                cell.transform.parent = root.transform;
                cell.transform.localScale = Vector3.one;
                cell.transform.localPosition = position;

                //Set cell properties
                cell.SetColor(ExampleUtils.colors[p.GetColor4()]);
                cell.SetText("(" + p.X + ", " + p.Y + ")");

                //Add the cell
                largegrid[p] = cell;
            }
        }
}
