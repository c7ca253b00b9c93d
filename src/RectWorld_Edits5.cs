/*
 * Builds a 40 by 20 block terrain once, on start. 100 random 3 by 3 patches each raise a per-cell
 * height counter and stamp a random terrain type. Every cell raised at least twice then gets a
 * copy of the prefab its type selects. A running counter indexes the local CellInformation array,
 * and it stays aligned with grid positions because each pass resets it and enumerates the same
 * grid in the same order.
 */
using Gamelogic.Grids;
using UnityEngine;

public class RectWorld_Edits5 : GLMonoBehaviour {
	public GameObject blockPrefab;
	public GameObject blockPrefab2;
	public GameObject blockPrefab3;
	public GameObject gridRoot;
	private RectGrid<GameObject> grid;

	private IMap3D<RectPoint> map;

	/// <summary>
	/// Per-cell record: TerrainType is 0 until a patch sets it, and TerrainHeight counts how many
	/// patches have covered the cell.
	/// </summary>
	public class CellInformation {
		private int terraintype;
		private int terrainheight;

		public int TerrainType {
			get {
				return terraintype;
			}
			set {
				terraintype = value;
			}
		}

		public int TerrainHeight {
			get {
				return terrainheight;
			}
			set {
				terrainheight = value;
			}
		}
	}

	public void Start() {
		BuildGrid();
	}

	private void BuildGrid() {

		int cell = 0;
		float angle = 90.0f;

		int width = 40;
		int height = 20;

		int margin = 4;

		int gridOffset = 10;

		int dimensions = 1;

		// The three prefabs serve as templates for Instantiate below.
		GameObject endObject = blockPrefab;
		GameObject mainObject = blockPrefab2;
		GameObject endObject2 = blockPrefab3;

		grid = RectGrid<GameObject>.Rectangle(width, height);
		map = new RectMap(new Vector2(gridOffset, gridOffset)).To3DXZ();

		int totalCellSize = width * height;
		CellInformation[] cellinfo = new CellInformation[totalCellSize * 2];

		int arraypos = 0;

		foreach (var p in grid) {
			cellinfo[arraypos] = new CellInformation();
			cellinfo[arraypos].TerrainHeight = 0;
			arraypos++;
		}

		for (int i = 0; i < 100; i++) {

			cell = 0;

			// Unity's integer Random.Range excludes its upper bound, so centres fall in 4..35 on x
			// and 4..15 on z, and with dimensions 1 every patch lies fully inside the grid.
			int xpos = UnityEngine.Random.Range(0 + margin, width - margin);
			int zpos = UnityEngine.Random.Range(0 + margin, height - margin);

			RectPoint point = new RectPoint(xpos, zpos);

			// 1, 2 or 3; a later patch overwrites the type of cells it shares with an earlier one.
			int terrain = UnityEngine.Random.Range(1, 4);

			foreach (var p in grid) {


				bool inRangeToAdd = false;

				int xPoint = p.X;
				int zPoint = p.Y;

				int xPoint2 = point.X;
				int zPoint2 = point.Y;

				if (xPoint <= xPoint2 + dimensions && xPoint >= xPoint2 - dimensions && zPoint <= zPoint2 + dimensions && zPoint >= zPoint2 - dimensions) {
					inRangeToAdd = true;
				}

				if (inRangeToAdd) {
					var height2 = cellinfo[cell].TerrainHeight;
					cellinfo[cell].TerrainHeight = height2 + 1;
				}

				if (inRangeToAdd) {
					cellinfo[cell].TerrainType = terrain;
				}
		
				cell++;
			}
		}

		cell = 0;

		foreach (var p in grid) {

			int height2 = cellinfo[cell].TerrainHeight;
			int arraypos2 = cellinfo[cell].TerrainType;

			// Example: a cell under three overlapping patches has height 3 and gets a block lifted
			// 9 units by the Translate below; cells hit once stay empty.
			if (height2 >= 2) {

				GameObject boxPlacable = mainObject;

				if (arraypos2 == 1) {
					boxPlacable = endObject;
				}
				if (arraypos2 == 2) {
					boxPlacable = mainObject;
				}
				if (arraypos2 == 3) {
					boxPlacable = endObject2;
				}
				boxPlacable = Instantiate(boxPlacable);

				boxPlacable.transform.parent = gridRoot.transform;
				boxPlacable.transform.rotation = Quaternion.Euler(new Vector3(0.0f, angle, 0.0f));
				boxPlacable.transform.localPosition = map[p];
				boxPlacable.transform.Translate(0, height2 * 3, 0);
				grid[p] = boxPlacable;

				// Each placed block turns 90 degrees further about Y than the one before.
				angle = angle + 90.0f;
			}

			cell++;
		}
	}
}
