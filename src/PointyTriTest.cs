/*
 * Builds a star-shaped pointy triangle grid of SplicedCell prefabs under root and places each cell
 * through a PointyTriMap centered in the screen window. Each cell gets a color, a text label and
 * an orientation frame. On a left click, the mouse position goes through the same map, and the
 * highlight of the cell under it is toggled. Start must build grid and map before Update reads
 * them.
 */
using UnityEngine;
using Gamelogic.Grids;

public class PointyTriTest : GLMonoBehaviour {
    public SplicedCell cellPrefab;

    public GameObject root;

    private PointyTriGrid<SplicedCell> grid;
    private IMap3D<PointyTriPoint> map;
    private readonly Vector2 TriDimensions = new Vector2(69, 80);

    public void Start() {
        BuildGrid();
    }

    public void Update() {
        if (Input.GetMouseButtonDown(0)) {
            var mousePos = Input.mousePosition;
            // The cast keeps only x and y for the map lookup.
            var worldPos = (Vector2)ExampleUtils.ScreenToWorld_NGUI(root, mousePos);
            var gridPos = map[worldPos];

            // A click outside the star maps to a point the grid does not contain, so this check
            // skips it.
            if (grid.Contains(gridPos)) {
                grid[gridPos].HighlightOn = !grid[gridPos].HighlightOn;
            }            
        }
    }

    /// <summary>
    /// percent is n / m. z follows a sine that completes ten cycles as percent runs from 0 to 1.
    /// For example, percent 0.025 gives sin(π/2) = 1, so z = 1.
    /// </summary>
    private static Color GetColor(int n, int m) {
        var percent = (float)n / m;
        var z = Mathf.Sin(percent * 2f * Mathf.PI * 10) / 2 + 0.5f;
        var color1 = ExampleUtils.Blend(percent, ExampleUtils.colors[2], ExampleUtils.colors[3]);
        var color2 = ExampleUtils.Blend(Mathf.Pow(z, 1.73f), color1, ExampleUtils.colors[0]);
        return color2;
    }
    
    private void BuildGrid() {
        grid = PointyTriGrid<SplicedCell>
            .Star(3);

        map = new PointyTriMap(TriDimensions)
            .WithWindow(ExampleUtils.ScreenRect)
            .AlignMiddleCenter(grid)
            .AnchorCellMiddleCenter()
            .To3DXY();

        foreach (var p in grid) {
            //Instantiate a cell
            var cell = Instantiate(cellPrefab);

            //Get its position
            Vector2 position = map[p];

            //Parent, scale and position the prefab
            cell.transform.parent = root.transform;
            cell.transform.localScale = Vector3.one;
            cell.transform.localPosition = position;

            // The point's color index from GetColor(12, 4, 4) is divided by 74 inside GetColor.
            cell.SetColor(GetColor(p.GetColor(12, 4, 4), 74));
            cell.SetText(p.ToString());
            cell.SetOrientation(p.I);
            
            grid[p] = cell;
        }
    }
}
