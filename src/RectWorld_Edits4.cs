using Gamelogic.Grids;
using UnityEngine;

/// <summary>
/// Like RectWorld_Edits3 on a 50 by 20 grid, with bump centres kept 5 cells from each border and a
/// smaller radius.
/// </summary>
public class RectWorld_Edits4 : GLMonoBehaviour
{
	// Prefabs that get used for the different grid tiles
	public Block blockPrefab;
	public Block blockPrefab2;
	public Block blockPrefab3;
	
	// The game objects that get put into the grid.
	public GameObject gridRoot;
	
	//Decalring the main rectangular grid
	private RectGrid<Block> grid; 
	
	//Decalring the main 3d Map for the rectangular grid
	private IMap3D<RectPoint> map; 
	
	//Decalring the context rectangular grid
	private RectGrid<Block> contextgrid; 
	
	//Decalring the main 3d Map for the rectangular grid
	private IMap3D<RectPoint> contextmap; 
	
	
	public class CellInformation
	{
		private int terraintype;
		
		private int terrainheight;
		
		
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
		
		public int TerrainHeight
		{
			get 
			{
				return terrainheight;
			}
			
			set
			{
				terrainheight = value;
			}
		}
	}
	
	public void Start()
	{
		//Start the rectangular grid
		BuildGrid();
	}
	
	//Build the Grid of the game
	private void BuildGrid()
	{
		/*Setting up the general statistics of the game*/
		
		//Setting up information for arrays etc.
		int IndexA = 0; //Index for arrays, and dictionaries where everything looks the same
		float ResultantRotation = 90; //The rotation that the landscape changes
		
		//Grid size in squares
		int gridWidthInSquares = 50;
		int gridHeightInSquares = 20;
		
		//Gap between grids, in terms of quantityity
		int GapBetweenGridPoints = 5;


		//Initial inset size
		int inset = 10;

		//Add a rectangular grid to the grid.
		grid = RectGrid<Block>.Rectangle(gridWidthInSquares, gridHeightInSquares);
		
		//Defines Rectangular Grid Map: Maps Grid Spot to a grid location in the world
		map = new RectMap(new Vector2 (inset, inset)).To3DXZ();
		
		//Block Prefab
		Block blockie = null;

		
		//Grid size equals number of grids in total
		int sizeofGrid = gridWidthInSquares * gridHeightInSquares; //grid size
		
		//Arrays
		CellInformation[] CellInfoArray = new CellInformation[(sizeofGrid*2)];
		
		//Call each collection in the grid (called 'The Sneek')
		int arrayIndex = 0;
		foreach (RectPoint p in grid)
		{
			CellInfoArray[arrayIndex] = new CellInformation (); //For that point p in each column of the 2D area.
			CellInfoArray[arrayIndex].TerrainHeight = 0;
			
			arrayIndex++;
		}

		//How many seeds in general time one
		for(int i=0; i<140; i++)
		{
			IndexA = 0;
			// Range(5, 45) and Range(5, 15); each upper bound is excluded.
			int RandomInt1 = Random.Range(0 + GapBetweenGridPoints, gridWidthInSquares - GapBetweenGridPoints);
			int RandomInt2 = Random.Range(0 + GapBetweenGridPoints, gridHeightInSquares - GapBetweenGridPoints);
			
			RectPoint MidPoint = new RectPoint(RandomInt1, RandomInt2);
			
			foreach (RectPoint os in grid)
			{
				float D = os.DistanceFrom(MidPoint);
				if(D < 2) //Smallest value from midpoint
				{
					int temporarystack = CellInfoArray[IndexA].TerrainHeight;
					CellInfoArray[IndexA].TerrainHeight = temporarystack+1; //Terrain increases square magnitude.


					// Range(1,2) on ints always returns 1.
					int Randomint3 = Random.Range(1,2);//Random Int for type

					CellInfoArray[IndexA].TerrainType = Randomint3;
				}
				IndexA++;
			}
		}


		//Loops for every single rect that makes up the world.
		IndexA = 0; 
		//For every single thing created, create a block on top of it.
		foreach (RectPoint p in grid)
		{
			//GO for each loop
			int terrainLevel = CellInfoArray[IndexA].TerrainHeight;
			int terrainType = CellInfoArray[IndexA].TerrainType;
			
			//If the terrain is at least two, place a block, otherwise no tiles with tha x,y.
			if(terrainLevel >= 2)
			{
				//Main Block Card that is an entity
				blockie = GLMonoBehaviour.Instantiate(blockPrefab);
				blockie.transform.parent = gridRoot.transform;
				blockie.transform.rotation = Quaternion.Euler(new Vector3(0, ResultantRotation, 0));
				blockie.transform.localPosition = map[p];
				blockie.transform.Translate (0, terrainLevel*3, 0);
				grid[p] = blockie;
				ResultantRotation += 90;
			}
			
			IndexA++;
		}
	}
}
