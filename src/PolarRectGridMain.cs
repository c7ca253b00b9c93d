/*
 * Lays out a horizontally wrapped 6-by-5 rectangular grid as sectors of a ring, using a polar map
 * of the same size. Each cell gets a mesh segmented in proportion to its outer circumference, and
 * a left click toggles the clicked cell's highlight.
 */
using UnityEngine;
using Gamelogic.Grids;

public class PolarRectGridMain : GLMonoBehaviour 
{
	//Inspector Variables
	public MeshCell cellPrefab;
	public GameObject gridRoot;

	private IGrid<MeshCell, RectPoint> grid;
	private PolarRectMap map;

	public void Start()
	{
		BuildGrid();
	}

	private void BuildGrid()
	{
		const float SectorBorderFix = 0f;
		const float SectorResolution = 90f;

		grid = RectGrid<MeshCell>.HorizontallyWrappedParallelogram(6, 5);


		map = new PolarRectMap(
			Vector2.zero, 
			50, 
			350, 		
			new VectorPoint(6, 5));
		
		foreach (RectPoint p in grid)
		{
			MeshCell cell = Instantiate(cellPrefab);
			cell.transform.parent = gridRoot.transform;
			
            float innerRadius = map.GetInnerRadius(p);
            float outerRadius = map.GetOuterRadius(p);

            float startAngleZ = map.GetStartAngleZ(p);
            float endAngleZ = map.GetEndAngleZ(p) - SectorBorderFix/outerRadius;

            // This uses the same rule as the pointy version: one segment per 90 units of full
            // circumference, rounded up, so outer rings get more segments.
            int resolution = Mathf.CeilToInt(outerRadius * 2 * Mathf.PI/SectorResolution);

			Mesh mesh = cell.GetComponent<MeshFilter>().mesh;
			
            MeshUtil.MakeBandedSector(
                mesh, 
                startAngleZ, 
                endAngleZ, 
                innerRadius, 
                outerRadius, 
                resolution);

			// The color index comes from the point and selects an entry of the shared example
			// palette.
			cell.Color = ExampleUtils.colors[p.GetColor(6, 3, 1)];
			cell.HighlightOn = false;
			cell.Pivot = Vector2Transforms.XYTo3D(map[p]);
			cell.Text = p.ToString();

			grid[p] = cell;
		}
	}

	void Update() 
	{
		if (Input.GetMouseButtonDown(0)) 
		{
			Vector3 screenMousePosition3D = ExampleUtils.ScreenToWorld(gridRoot, Input.mousePosition);

			RectPoint clickedPosition = map[screenMousePosition3D];

			// The check keeps clicks that map outside the stored points from indexing the grid.
			if (grid.Contains(clickedPosition))
			{
				grid[clickedPosition].HighlightOn = !grid[clickedPosition].HighlightOn;
			}
		}
	}
}
