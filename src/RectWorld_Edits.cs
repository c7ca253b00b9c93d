/*
 * Scatters randomly chosen block prefabs over a 30 by 30 grid under gridRoot at random heights,
 * turning each placed block a quarter turn more than the one before. The outer loop over the 10 by
 * 10 contextgrid repeats the whole scatter 100 times on the same grid positions, so later blocks
 * land on spots already used and grid keeps only the last block per point.
 */
using UnityEngine;
using Gamelogic.Grids;
using System; 

public class RectWorld_Edits : GLMonoBehaviour
{
	public Block blockPrefab;
	public Block blockPrefab2;
	public Block blockPrefab3;
	public GameObject gridRoot;

	

	


	public class CellInformation
	{
		public int TerrainType;

		public void SetTerrainValue (int tvalue)
		{
			TerrainType = tvalue;
		}

		public int GetTerrainValue ()
		{
				return TerrainType;
		}
		
	}

	
	private RectGrid<Block> grid;
	private IMap3D<RectPoint> map;

	private RectGrid<Block> contextgrid;
	private IMap3D<RectPoint> contextmap;

	
	public void Start()
	{	
		BuildGrid();
		

	}
	
	private void BuildGrid()
	{	
		int readG = 0;
		int placeChunks = 0;
		float startR = 90f;
		grid = RectGrid<Block>.Rectangle(30, 30);
		map = new RectMap(new Vector2(10, 10)).To3DXZ();
		contextgrid = RectGrid<Block>.Rectangle(10, 10);
		contextmap = new RectMap (new Vector2 (30, 30)).To3DXZ();

		Block cell = null;
		// Counts the grid's points, 900, to size the cellinfo array.
		foreach (var p in grid) 
		{
			readG++;
		}

		CellInformation[] cellinfo = new CellInformation[readG];

		foreach (var p in contextgrid) {
			readG = 0;
			foreach(var x in grid)
			{
				//Get Terraintypes


				if (cellinfo [readG] == null) cellinfo [readG] = new CellInformation ();
				cellinfo [readG].SetTerrainValue (3);

				// temp ranges from 0 to 7 and places a block when it is 5 or less, six chances in
				// eight. tempS ranges from 5 to 7 and picks one of the three prefabs.
				int temp =UnityEngine.Random.Range (0, 8);
				int tempS = UnityEngine.Random.Range(5, 8);


				if (temp <= 5) {
					
					if (tempS == 5)
					{
						cell = Instantiate (blockPrefab); 
					}
					if (tempS == 6)
					{
						cell = Instantiate (blockPrefab2); 
						
					}
					if (tempS == 7)
					{
						cell = Instantiate (blockPrefab3); 
						
					}

					cell.transform.parent = gridRoot.transform;
					
					cell.transform.rotation = Quaternion.Euler (new Vector3 (0, startR, 0));
					cell.transform.localPosition = map [x];
					int first = UnityEngine.Random.Range (0, 5);
					int second = UnityEngine.Random.Range (0, 5);
					// The product of two values from 0 to 4, halved with integer division. For
					// example, 3 and 3 give 4, which the next line turns into a rise of 8 units.
					int terrainheight = ((first*second) / 2);

				
					cell.transform.Translate (0 , terrainheight*2, 0);

					cell.transform.localScale = new Vector3 (1, 1, 1);
					
					grid [x] = cell;
					// Rotation cycles through 90, 180, 270 and 360 degrees across placed blocks
					// and keeps growing across passes.
					startR += 90f;
					
					
				
					
				
				}
				readG++;

			}




		}
			
	}

	
}
