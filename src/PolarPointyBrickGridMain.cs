/*
 * Builds a wrapped pointy-hex grid of 6 by 5 as a ring of sector meshes, using a polar map of the
 * same size. On a left click, it toggles the highlight on every neighbor of the clicked cell.
 * Unlike the flat version, this one sets each cell's mesh resolution from its outer radius.
 */
using UnityEngine;
using Gamelogic.Grids;

[AddComponentMenu("Gamelogic/Examples/PolarPointyBrickGridMain")]
public class PolarPointyBrickGridMain : GLMonoBehaviour 
{
	//Inspector Variables
	public MeshCell cellPrefab;
	public GameObject gridRoot;

	private IGrid<MeshCell, PointyHexPoint> grid;
	private PolarPointyBrickMap map;

	public void Start()
	{
		BuildGrid();
	}

	private void BuildGrid()
	{
		const float SectorBorderFix = 0f;
		// This value is a length per segment, not a count; it is divided into the circumference
		// below.
		const float SectorResolution = 90f;

		grid = PointyHexGrid<MeshCell>.HorizontallyWrappedRectangle(6, 5);


		map = new PolarPointyBrickMap(
			Vector2.zero, 
			50, 
			350, 		
			new VectorPoint(6,5));
		
		foreach (PointyHexPoint p in grid)
		{
			MeshCell cell = Instantiate(cellPrefab);

			cell.transform.parent = gridRoot.transform;
			
			Mesh mesh = cell.GetComponent<MeshFilter>().mesh;
            float innerRadius = map.GetInnerRadius(p);
            float outerRadius = map.GetOuterRadius(p);

            float startAngleZ = map.GetStartAngleZ(p);
            float endAngleZ = map.GetEndAngleZ(p) - SectorBorderFix/outerRadius;

            // Segments are counted over the full circumference, not the sector's arc. For an outer
            // radius of 350, 350·2π ≈ 2199.1, divided by 90 gives about 24.4, and rounding up
            // gives 25.
            int resolution = Mathf.CeilToInt(outerRadius * 2 * Mathf.PI/SectorResolution);

            MeshUtil.MakeBandedSector(
                mesh, 
                startAngleZ, 
                endAngleZ, 
                innerRadius, 
                outerRadius, 
                resolution);

			cell.Color = ExampleUtils.colors[p.GetColor(3, -1, 2)];
			cell.HighlightOn = false;
			cell.Pivot = Vector2Transforms.XYTo3D(map[p]);
			cell.Text = p.ToString();

			grid[p] = cell;
		}
	}

	public void Update() 
	{
		if (Input.GetMouseButtonDown(0)) 
		{
			Vector3 screenMousePosition3D = ExampleUtils.ScreenToWorld(gridRoot, Input.mousePosition);

			PointyHexPoint clickedPosition = map[screenMousePosition3D];

			if (grid.Contains(clickedPosition))
			{
				// The clicked cell itself is not toggled, only the points GetNeighbors returns for
				// it.
				foreach(PointyHexPoint neighbor in grid.GetNeighbors(clickedPosition))
				{
					grid[neighbor].HighlightOn = !grid[neighbor].HighlightOn;
				}
			}
		}
	}
}
