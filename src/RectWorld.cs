/*
 * Builds a 50 by 50 field of blocks whose depth and color come from the red channel of a
 * height-map texture, and stores one block in grid for each point.
 */
using UnityEngine;
using Gamelogic.Grids;

public class RectWorld : GLMonoBehaviour
{
	public Block blockPrefab;
	public GameObject gridRoot;
	public Texture2D heightMap;
	
	private RectGrid<Block> grid;
	private IMap3D<RectPoint> map;

	
	public void Start()
	{	
		BuildGrid();
	}

	private void BuildGrid()
	{	//grid dimensions
		grid = RectGrid<Block>.Rectangle(50, 50);

		// Cells are 0.24 by 0.207 world units apart.
		map = new RectMap(new Vector2(.8f, 0.69f) * .3f).To3DXZ();

		// Spacing of 4 by 3 per cell, used only to turn a grid point into a texture pixel
		// coordinate after flooring.
		var imageMap = new RectMap(new Vector2(80, 60) * 0.05f);
		
		//The cubes inside each linked cell
		foreach (var p in grid)
		{
			Block cell = Instantiate(blockPrefab);
			
			//grid's rotation values
			cell.transform.rotation = Quaternion.Euler(new Vector3(90, 90, 90));
			cell.transform.localPosition = map[p];
			
			int x = Mathf.FloorToInt(imageMap[p].x);
			int y = Mathf.FloorToInt(imageMap[p].y);
			
			// Red values from 0 to 1 map to -1.5 to 2.5. Red 0.5 gives 0.5, while red 0.25 gives
			// -0.5, which the next line lifts to 0.01 so that the z scale below is never zero or
			// positive.
			var height = heightMap.GetPixel(x, y).r * 4 - 1.5f;
			
			if (height <= 0) height = 0.01f;
			
			// The clamped height is the weight for blending the first two entries of
			// ExampleUtils.colors.
			cell.SetColor(ExampleUtils.Blend(height, ExampleUtils.colors[0], ExampleUtils.colors[1]));
			//grid's cell depths/"height" in Vector3(float x//float y//float Z
			cell.transform.localScale = new Vector3(.25f, .25f, -height);
			
			grid[p] = cell;
		}
	}
}
