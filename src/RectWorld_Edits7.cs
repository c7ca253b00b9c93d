/*
 * Builds a 50 by 30 terrain on start from A* paths that chain random centres in three side-by-side
 * regions, beginning at the left edge at mid-height. Each path cell and its 3 by 3 surroundings
 * get a fresh height of 1 or 2, then 25 bumps around each centre add 1 to 5 by 5 squares. Every
 * cell with height at least 1 receives a randomly picked prefab copy, turned 90 degrees further
 * than the previous block and raised 10 units per level. The CellInformation array is indexed in
 * grid enumeration order.
 */
using Gamelogic.Grids;
using System.Collections.Generic;
using UnityEngine;

public class RectWorld_Edits7 : GLMonoBehaviour {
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

		int width = 50;
		int height = 30;

		int margin = 4;

		int gridOffset = 30;

		int xcell = 3;
		int zcell = 1;
		int offset = 7;

		int dimensions = 1;

		GameObject boxPlacable = blockPrefab;
		GameObject endObject = blockPrefab2;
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

		// 50 / 3 = 16 gives right edges 16, 32, 48; the single z region ends at 30.
		int[] xarray = new int[xcell * 10];
		arraypos = 0;

		for (int i = 0; i < xcell; i++) {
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

		RectPoint point = new RectPoint(0, height/2);

		for (int i = 0; i < xcell; i++) {

			curzcell = 0;

			for (int j = 0; j < zcell; j++) {

				// In the first region x ranges from 16 - 16 + 4 = 4 up to 12 exclusive, so 4..11;
				// z is always 4..25.
				int xpos = UnityEngine.Random.Range(xarray[curxcell] - width/xcell + margin, xarray[curxcell] - margin);
				int zpos = UnityEngine.Random.Range(zarray[curzcell] - height/zcell + margin, zarray[curzcell] - margin);

				RectPoint point2 = new RectPoint(xpos, zpos);

				// The path runs from the previous centre, or from (0, 15) for the first region, to
				// the new centre.
				IEnumerable<RectPoint> a3 = grid.AStar(point, point2);

				foreach (var a4 in a3) {

					cell = 0;

					foreach (var p in grid) {


						bool inRangeToAdd = false;

						int xpoint2 = p.X;
						int zpoint2 = p.Y;

						int xpoint3 = a4.X;
						int zpoint3 = a4.Y;

						if (xpoint2 <= xpoint3 + dimensions && xpoint2 >= xpoint3 - dimensions && zpoint2 <= zpoint3 + dimensions && zpoint2 >= zpoint3 - dimensions) {
							inRangeToAdd = true;
						}

						if (inRangeToAdd) {
							// Assigned rather than added, so the last path point whose square
							// covers a cell decides its height, 1 or 2.
							cellinfo[cell].TerrainHeight = UnityEngine.Random.Range(1, 3);
						}

						if (inRangeToAdd) {
							// A roll of 1..3: type 1 one time in three, otherwise type 3.
							int subtype1 = UnityEngine.Random.Range(1,4);
							if (subtype1 == 1) {
								cellinfo[cell].TerrainType = 1;
							} else {
								cellinfo[cell].TerrainType = 3;
							}
							
						}
						
						cell++;
					}
				}

				// The next region's path starts where this one ended, so the paths join into one
				// line across the grid.
				point = point2;

				for (int k = 0; k < 25; k++) {

					cell = 0;

					int xpos2 = UnityEngine.Random.Range(xpos - offset, xpos + offset);
					int zpos2 = UnityEngine.Random.Range(zpos - offset, zpos + offset);

					RectPoint point3 = new RectPoint(xpos2, zpos2);

					// 1 or 2, because the upper bound is excluded.
					int terrain1 = UnityEngine.Random.Range(1, 3);

					foreach (var p in grid) {


						bool inRangeToAdd = false;

						int xpoint4 = p.X;
						int zpoint4 = p.Y;

						int xpoint5 = point3.X;
						int zpoint5 = point3.Y;

						// dimensions + 1 widens each bump to a 5 by 5 square, and the bump adds to
						// the existing height instead of replacing it.
						if (xpoint4 <= xpoint5 + dimensions + 1 && xpoint4 >= xpoint5 - dimensions - 1 && zpoint4 <= zpoint5 + dimensions + 1 && zpoint4 >= zpoint5 - dimensions - 1) {
							inRangeToAdd = true;
						}

						if (inRangeToAdd) {
							var height3 = cellinfo[cell].TerrainHeight;
							cellinfo[cell].TerrainHeight = height3 + 1;
						}

						if (inRangeToAdd) {
							cellinfo[cell].TerrainType = terrain1;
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

			if (height2 >= 1) {

				// The stored TerrainType is replaced here by a roll of 1..3, so one of the three
				// branches always instantiates, and the prefab choice is random for each cell.
				arraypos2 = UnityEngine.Random.Range(1, 4);

				GameObject boxPlacable2 = endObject;

				if (arraypos2 == 1) {
					boxPlacable2 = Instantiate(boxPlacable);
				}
				if (arraypos2 == 2) {
					boxPlacable2 = Instantiate(endObject);
				}
				if (arraypos2 == 3) {
					boxPlacable2 = Instantiate(endObject2);
				}

				boxPlacable2.transform.parent = gridRoot.transform;
				boxPlacable2.transform.rotation = Quaternion.Euler(new Vector3(0.0f, angle, 0.0f));
				boxPlacable2.transform.localPosition = map[p];

				// Example: height 2 lifts the block 20 units.
				boxPlacable2.transform.Translate(0, height2 * 10, 0);
				grid[p] = boxPlacable2;

				angle = angle + 90.0f;
			}

			cell++;
		}
	}
}
