/*
 * Builds a 100 by 70 block terrain on start by splitting the grid into 3 by 2 regions and heaping
 * 50 random bumps around one random centre in each region. Each bump adds 1 to the height of cells
 * within DistanceFrom 2 of it and stamps a random type on its 3 by 3 square. Cells that reach
 * height 2 then receive a rotated prefab copy chosen by type, raised 3 units per level. The
 * CellInformation array is indexed by a counter that matches grid positions because every pass
 * enumerates the grid from zero in the same order.
 */
using Gamelogic.Grids;
using UnityEngine;

public class RectWorld_Edits6 : GLMonoBehaviour {
	public GameObject blockPrefab;
	public GameObject blockPrefab2;
	public GameObject blockPrefab3;
	public GameObject gridRoot;
	private RectGrid<GameObject> grid;

	private IMap3D<RectPoint> map;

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

		int width = 100;
		int height = 70;

		int margin = 4;

		int gridOffset = 10;

		int xcell = 3;
		int zcell = 2;
		int offset = 10;

		int dimensions = 1;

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

		int[] xarray = new int[xcell * 10];
		arraypos = 0;

		for (int i = 0; i < xcell; i++) {
			// Region right edges come from integer division: 100 / 3 = 33 gives 33, 66, 99, and 70
			// / 2 = 35 gives 35, 70 in the z loop below.
			xarray[arraypos] = width / xcell * (arraypos + 1);
			arraypos++;
		}

		int[] zarray = new int[zcell * 10];
		arraypos = 0;

		for (int i = 0; i < zcell; i++) {
			zarray[arraypos] = height / zcell * (arraypos + 1);
			arraypos++;
		}

		arraypos = 0;

		int curzcell = 0;
		int curxcell = 0;

		for (int i = 0; i < xcell; i++) {

			curzcell = 0;

			for (int j = 0; j < zcell; j++) {

				// Each centre lies inside its region, 4 in from each side: for the first x region
				// the range is 33 - 33 + 4 = 4 up to 29 exclusive, so 4..28.
				int xpos = UnityEngine.Random.Range(xarray[curxcell] - width/xcell + margin, xarray[curxcell] - margin);
				int zpos = UnityEngine.Random.Range(zarray[curzcell] - height/zcell + margin, zarray[curzcell] - margin);

				for (int k = 0; k < 50; k++) {

					cell = 0;

					// Bumps land up to 10 below and 9 above the centre; any part off the grid is
					// skipped, because the loops visit only grid points.
					int xpos2 = UnityEngine.Random.Range(xpos - offset, xpos + offset);
					int zpos2 = UnityEngine.Random.Range(zpos - offset, zpos + offset);

					RectPoint point2 = new RectPoint(xpos2, zpos2);

					int terrain = UnityEngine.Random.Range(1, 4);

					foreach (var p in grid) {

						float distance = p.DistanceFrom(point2);

						bool inRangeToAdd = false;

						int xPoint2 = p.X;
						int zPoint2 = p.Y;

						int xPoint3 = point2.X;
						int zPoint3 = point2.Y;

						if (xPoint2 <= xPoint3 + dimensions && xPoint2 >= xPoint3 - dimensions && zPoint2 <= zPoint3 + dimensions && zPoint2 >= zPoint3 - dimensions) {
							inRangeToAdd = true;
						}

						// Height and type use different footprints, so a cell such as one two
						// steps straight out from the bump can gain height without getting a type.
						// It then keeps TerrainType 0 and gets the default prefab below.
						if (distance <= 2.0f) {
							var height2 = cellinfo[cell].TerrainHeight;
							cellinfo[cell].TerrainHeight = height2 + 1;
						}

						if (inRangeToAdd) {
							cellinfo[cell].TerrainType = terrain;
						}
						
						cell++;
					}
				}

				curzcell++;
			}

			curxcell++;
		}

		cell = 0;

		foreach (var p in grid) {

			int height2 = cellinfo[cell].TerrainHeight;
			int arraypos2 = cellinfo[cell].TerrainType;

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

				angle = angle + 90.0f;
			}

			cell++;
		}
	}
}
