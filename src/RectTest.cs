/*
 * Builds a 7 by 7 checkerboard-shaped rectangular grid of Cell prefabs under root. A RectMap with
 * 40 by 40 cells, centered in the screen window, places each cell. Cells are colored from
 * ExampleUtils.colors and labeled with their coordinates. A left click maps the mouse back to a
 * grid point and toggles that cell's highlight.
 */
using Gamelogic.Grids;
using UnityEngine;

public class RectTest : GLMonoBehaviour {
    public Cell cellPrefab;

    public GameObject root;

    private RectGrid<Cell> grid;
    private IMap3D<RectPoint> map;
    private readonly Vector2 CellDimensions = new Vector2(40, 40);

    public void Start() {
        BuildGrid();
    }

    public void Update() {
        if (Input.GetMouseButtonDown(0)) {
            var mousePos = Input.mousePosition;
            
            var worldPos = ExampleUtils.ScreenToWorld_NGUI(root, mousePos);
            // This is the reverse of the lookup BuildGrid uses to place cells, so a click lands on
            // the cell drawn there.
            var gridPos = map[worldPos];

            // Clicks outside the checkerboard map to points the grid does not contain, and the
            // check ignores them.
            if (grid.Contains(gridPos)) {
                grid[gridPos].HighlightOn = !grid[gridPos].HighlightOn;
            }
        }
    }
    
    private void BuildGrid() {
            grid = RectGrid<Cell>
                .BeginShape()
                .CheckerBoard(7, 7)
                .EndShape();

            // The grid must already exist, because AlignMiddleCenter(grid) centers the layout on
            // its shape.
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
}
