/*
 * Builds a 100 by 70 terrain on start in four passes over a local CellInformation array indexed in
 * grid enumeration order. An A* path chains random centres in 3 by 2 regions, starting at (0, 35).
 * It sets heights near the path and marks the path's 3 by 3 surroundings as LargeCell, and 50
 * bumps per centre then raise height, set type and mark LargeCell. Next, 500 random points clear
 * LargeCell on their 3 by 3 squares. Finally every cell gets a blockPrefab4 copy, and cells of
 * height 2 or more still marked LargeCell also get a block chosen by type.
 */
using Gamelogic.Grids;
using System.Collections.Generic;
using UnityEngine;

public class RectWorld_Edits8 : GLMonoBehaviour {
	public GameObject blockPrefab;
	public GameObject blockPrefab2;
	public GameObject blockPrefab3;
	public GameObject blockPrefab4;
	public GameObject gridRoot;
	private RectGrid<GameObject> grid;

	private IMap3D<RectPoint> map;

	public class CellInformation {
		private int terraintype;
		private int terrainheight;
		/// <summary>
		/// Set by the path and bump passes and cleared by the random-point pass; the typed blocks
		/// are placed only where it is still true.
		/// </summary>
		private bool largecell;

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

		public bool LargeCell {
			get {
				return largecell;
			}
			set {
				largecell = value;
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

		// Used as the number of bumps around each region centre.
		int offset2 = 50;

		int dimensions2 = 1;

		GameObject blockPlacable = blockPrefab;
		GameObject endObject = blockPrefab2;
		GameObject endObject2 = blockPrefab3;
		GameObject endObject3 = blockPrefab4;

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
		arraypos = 0;

		int[] xarray = new int[xcell * 10];


		for (int i = 0; i < xcell; i++) {
			// Right edges are 33, 66, 99 on x and 35, 70 on z, from integer division of 100 by 3
			// and 70 by 2.
			xarray[arraypos] = width / xcell * (arraypos + 1);
			arraypos++;
		}
		arraypos = 0;

		int[] zarray = new int[zcell * 10];


		for (int i = 0; i < zcell; i++) {
			zarray[arraypos] = height / zcell * (arraypos + 1);
			arraypos++;
		}
		int curzcell = 0;
		int curxcell = 0;

		RectPoint point = new RectPoint(0, height/2);

	
		for (int i = 0; i < xcell; i++) {

			curzcell = 0;

			for (int j = 0; j < zcell; j++) {

				int xpos = UnityEngine.Random.Range(xarray[curxcell] - width/xcell + margin, xarray[curxcell] - margin);
				int zpos = UnityEngine.Random.Range(zarray[curzcell] - height/zcell + margin, zarray[curzcell] - margin);

				RectPoint point2 = new RectPoint(xpos, zpos);

				IEnumerable<RectPoint> a3 = grid.AStar(point, point2);

				foreach (var a4 in a3) {

					cell = 0;

					foreach (var p in grid) {

						float distance = p.DistanceFrom(a4);

						bool inRangeToAdd = false;

						int xpoint2 = p.X;
						int zpoint2 = p.Y;

						int xpoint3 = a4.X;
						int zpoint3 = a4.Y;

						if (xpoint2 <= xpoint3 + dimensions && xpoint2 >= xpoint3 - dimensions && zpoint2 <= zpoint3 + dimensions && zpoint2 >= zpoint3 - dimensions) {
							inRangeToAdd = true;
						}

						if (inRangeToAdd) {
							cellinfo[cell].LargeCell = true;
						}

						// The radius is rolled again for every cell, 1 or 2, so path heights
						// spread unevenly. Matching cells are assigned height 1 or 2, not
						// incremented.
						if (distance <= UnityEngine.Random.Range(1,3)) {
							cellinfo[cell].TerrainHeight = UnityEngine.Random.Range(1, 3);
						}

						if (inRangeToAdd) {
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

				// The next region's path starts from this centre.
				point = point2;

				for (int k = 0; k < offset2; k++) {

					cell = 0;

					int xpos2 = UnityEngine.Random.Range(xpos - offset, xpos + offset);
					int zpos2 = UnityEngine.Random.Range(zpos - offset, zpos + offset);

					RectPoint point3 = new RectPoint(xpos2, zpos2);

					int terrain1 = UnityEngine.Random.Range(1, 3);

					foreach (var p in grid) {

						float distance = p.DistanceFrom(point3);

						bool inRangeToAdd = false;

						int xpoint4 = p.X;
						int zpoint4 = p.Y;

						int xpoint5 = point3.X;
						int zpoint5 = point3.Y;

						if (xpoint4 <= xpoint5 + dimensions && xpoint4 >= xpoint5 - dimensions && zpoint4 <= zpoint5 + dimensions && zpoint4 >= zpoint5 - dimensions) {
							inRangeToAdd = true;
						}

						// Height grows over points within DistanceFrom 2, while type and LargeCell
						// cover only the 3 by 3 square.
						if (distance <= 2.0f) {
							var height3 = cellinfo[cell].TerrainHeight;
							cellinfo[cell].TerrainHeight = height3 + 1;
						}

						if (inRangeToAdd) {
							cellinfo[cell].TerrainType = terrain1;
							cellinfo[cell].LargeCell = true;
						}
						
						cell++;
					}
				}

				curzcell++;
			}

			curxcell++;
		}

		for (int k = 0; k < 500; k++) {
			
			cell = 0;

			// Range(0, width + 1) yields 0..100 on x and 0..70 on z. A point can therefore sit one
			// past the last grid index and still clear the in-grid cells beside it.
			int randomposx = UnityEngine.Random.Range(0, width+1);
			int randomposy = UnityEngine.Random.Range(0, height+1);

			RectPoint point2 = new RectPoint(randomposx, randomposy);

			foreach (var p1 in grid) {

				int xpoint1 = p1.X;
				int zpoint1 = p1.Y;

				int xpoint2 = point2.X;
				int zpoint2 = point2.Y;

				bool inRangeToAdd = false;

				if (xpoint1 <= xpoint2 + dimensions2 && xpoint1 >= xpoint2 - dimensions2 && zpoint1 <= zpoint2 + dimensions2 && zpoint1 >= zpoint2 - dimensions2) {
					inRangeToAdd = true;
				}

				// This check runs before the clearing below in the same iteration. The centre lies
				// inside its own square, so with the order reversed LargeCell would already be
				// false and no cell would become type 9.
				if (xpoint1 == xpoint2 && cellinfo[cell].LargeCell == true && zpoint1 == zpoint2) {
					cellinfo[cell].TerrainType = 9;
				}

				if (inRangeToAdd) {
					cellinfo[cell].LargeCell = false;
				}

				cell++;
			}
		}

		cell = 0;

		foreach (var p in grid) {

			int height2 = cellinfo[cell].TerrainHeight;
			int arraypos3 = cellinfo[cell].TerrainType;
			bool largecell = cellinfo[cell].LargeCell;

			// Types other than 1, 2 and 3, including 0 and 9, fall back to blockPrefab2.
			if (height2 >= 2 && largecell == true) {

				GameObject boxPlacable = endObject;

				if (arraypos3 == 1) {
					boxPlacable = blockPlacable;
				}
				if (arraypos3 == 2) {
					boxPlacable = endObject;
				}
				if (arraypos3 == 3) {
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

			// Placed for every cell regardless of height or type. It is assigned to grid[p] after
			// any typed block, so the grid holds this one, while both blocks stay parented under
			// gridRoot.
			GameObject boxPlacable2 = Instantiate(endObject3);

			boxPlacable2.transform.parent = gridRoot.transform;
			boxPlacable2.transform.rotation = Quaternion.Euler(new Vector3(0.0f, angle, 0.0f));
			boxPlacable2.transform.localPosition = map[p];
			boxPlacable2.transform.Translate(0, height2 * 3, 0);
			grid[p] = boxPlacable2;

			// The angle advances again here, so a cell with both blocks has them turned 90 degrees
			// apart.
			angle = angle + 90.0f;

			cell++;
		}
	}
}
