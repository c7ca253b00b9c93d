/*
 * Scatters randomly chosen block prefabs over a 30 by 30 grid under gridRoot in a single pass.
 * Each placed block is raised by its terrain value and turned a quarter turn more than the one
 * before. A CellInformation is created for every point, placed or not, in loop order.
 */
using UnityEngine;
using Gamelogic.Grids;
using System; 

public class RectWorld_Edits1 : GLMonoBehaviour
{
	public Block blockPrefab;
	public Block blockPrefab2;
	public Block blockPrefab3;
	public GameObject gridRoot;
	
	public class CellInformation
	{
		private int terraintype;

		public int TerrainType
		{
			get
			{
				return terraintype;
			}
			set
			{
				terraintype = value;
			}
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

		
		Block cell = null;
		// Counts the 900 grid points to size cellinfo, so readG is a valid index for every point
		// in the loop below.
		foreach (var p in grid) 
		{
			placeChunks++;
		}
		
		CellInformation[] cellinfo = new CellInformation[placeChunks];
		





			foreach(var x in grid)
			{	cellinfo [readG] = new CellInformation ();
				//Get Terrain types (cell.TerrainType)
				cellinfo[readG].TerrainType = 1 ;
				
				// A block is placed when temp is 0 to 5, six chances in eight. tempS of 5, 6 or 7
				// picks the prefab.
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
					// TerrainType is always 1 here, so every block rises one unit along its own y
					// axis, which a turn about y leaves pointing up.
					float yaxis = cellinfo[readG].TerrainType;
					
				cell.transform.Translate(0, yaxis, 0);
					cell.transform.localScale = new Vector3 (1, 1, 1);
					
					grid [x] = cell;
					startR += 90f;
					
					
					
					
					
				}
				readG++;
				
			}
			
			
			
	
		
	}
	
	
}
