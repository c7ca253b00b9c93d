/*
 * Builds a ring of sector-shaped mesh cells when the scene starts, and toggles a cell's highlight
 * when it is clicked. BuildGrid pairs a wrapped flat-hex grid with a polar map of the same 6-by-3
 * size and takes each cell's radii and angles from that map. Update sends clicks back through the
 * same map to find the cell.
 */
using UnityEngine;
using Gamelogic.Grids;

[AddComponentMenu("Gamelogic/Examples/PolarFlatBrickGridMain")]
public class PolarFlatBrickGridMain : GLMonoBehaviour 
{
	//Inspector Variables
	public MeshCell cellPrefab;
	public GameObject gridRoot;

	private IGrid<MeshCell, FlatHexPoint> grid;
	private PolarFlatBrickMap map;

	public void Start()
	{
		BuildGrid();
	}

	private void BuildGrid()
	{
		const float SectorBorderFix = 0f;
		const int SectorResolution = 15;

		grid = FlatHexGrid<MeshCell>.HorizontallyWrappedRectangle(6, 3);
		map = new PolarFlatBrickMap(
			Vector2.zero, 
			50, 
			300, 		
			new VectorPoint(6, 3));

		foreach (FlatHexPoint p in grid)
		{

			MeshCell cell = Instantiate(cellPrefab);

			cell.transform.parent = gridRoot.transform;
			
			// Reading MeshFilter.mesh gives this instance its own mesh copy, so reshaping it for
			// each cell leaves the prefab's mesh unchanged.
			Mesh mesh = cell.GetComponent<MeshFilter>().mesh;
            float innerRadius = map.GetInnerRadius(p);
            float outerRadius = map.GetOuterRadius(p);

            float startAngleZ = map.GetStartAngleZ(p);
            // With SectorBorderFix at 0 the end angle is unchanged; a positive value would trim
            // SectorBorderFix/outerRadius, so outer bands lose a smaller angle than inner ones.
            float endAngleZ = map.GetEndAngleZ(p) - SectorBorderFix/outerRadius;

            MeshUtil.MakeBandedSector(
                mesh, 
                startAngleZ, 
                endAngleZ, 
                innerRadius, 
                outerRadius, 
                SectorResolution);

			cell.Color = ExampleUtils.colors[p.GetColor1_3()];
			cell.HighlightOn = false;
			cell.Pivot = Vector2Transforms.XYTo3D(map[p]);
			cell.Text = p.ToString();

			// Storing the cell lets Update find it again from a clicked point.
			grid[p] = cell;
		}
	}

	public void Update() 
	{
		if (Input.GetMouseButtonDown(0)) 
		{
			Vector3 screenMousePosition3D = ExampleUtils.ScreenToWorld(gridRoot, Input.mousePosition);

			FlatHexPoint clickedPosition = map[screenMousePosition3D];

			// A click outside the ring can map to a point the grid does not hold, so the cell is
			// only looked up after this check.
			if (grid.Contains(clickedPosition))
			{			
				grid[clickedPosition].HighlightOn = !grid[clickedPosition].HighlightOn;
			}
		}
	}
}
