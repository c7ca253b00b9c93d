using Gamelogic.Grids;
using UnityEngine;

/// <summary>
/// Spawns random blocks at ground level on a 30 by 30 grid, plus a coarse 10 by 10 layer 10 units
/// up.
/// </summary>
public class RectWorld_Edits2 : GLMonoBehaviour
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
		int gridWidthInSquares = 30;
		int gridHeightInSquares = 30;

		//Add a rectangular grid to the grid.
		grid = RectGrid<Block>.Rectangle(gridWidthInSquares, gridHeightInSquares);

		//Defines Rectangular Grid Map: Maps Grid Spot to a grid location in the world
		map = new RectMap(new Vector2 (gridWidthInSquares/3, gridHeightInSquares/3)).To3DXZ();

		//Add a context rectangular grid to the grid.
		contextgrid = RectGrid<Block>.Rectangle(gridWidthInSquares/3, gridHeightInSquares/3);

		//Defines Rectangular Grid Map: Maps Grid Spot to a grid location in the world
		contextmap = new RectMap(new Vector2 (gridWidthInSquares, gridHeightInSquares)).To3DXZ();
		
		//Block Prefab
		Block blockie = null;

		//Grid size equals number of grids in total
		int sizeofGrid = gridWidthInSquares * gridHeightInSquares; //grid size

		//Arrays
		CellInformation[] CellInfoArray = new CellInformation[sizeofGrid];

		//Call each collection in the grid (called 'The Sneek')
		foreach (RectPoint p in grid)
		{
			CellInfoArray[IndexA] = new CellInformation (); //For that point p in each column of the 2D area.

			//We can do terrain things here as well!
			CellInfoArray[IndexA].TerrainType = 1;

			//Get random numbers regarding the type of the shape to be made, and where it should be placed.
			int SelfSpawn = Random.Range(0,8); //The choice to spawn.
			int SelfSpawnBlock = Random.Range(5,8); //Block Spawner

			if(SelfSpawn <= 5) //75% Chance of Spawning!
			{
				if(SelfSpawnBlock == 5)
				{
					blockie = GLMonoBehaviour.Instantiate(blockPrefab);
				}
				if(SelfSpawnBlock == 6)
				{
					blockie = GLMonoBehaviour.Instantiate(blockPrefab2);
				}
				if(SelfSpawnBlock == 7)
				{
					blockie = GLMonoBehaviour.Instantiate(blockPrefab3);
				}
				blockie.transform.parent = gridRoot.transform;
				blockie.transform.rotation = Quaternion.Euler(new Vector3(0, ResultantRotation, 0));
				blockie.transform.localPosition = map[p];

				blockie.transform.Translate (0, 1, 0);
				blockie.transform.localScale = new Vector3(1,1,1);

				grid[p] = blockie;

				// Rotation carries on across spawned blocks and into the coarse grid loop,
				// stepping 90 degrees each time.
				ResultantRotation += 90;
			}

			IndexA++;
		}

		//Call each collection in the grid (called 'New Main Grid Selector')
		foreach (RectPoint p in contextgrid)
		{

			blockie = GLMonoBehaviour.Instantiate(blockPrefab);
			blockie.transform.parent = gridRoot.transform;
			blockie.transform.rotation = Quaternion.Euler(new Vector3(0, ResultantRotation, 0));
			blockie.transform.localPosition = contextmap[p];
			blockie.transform.Translate (0, 10, 0);
			blockie.transform.localScale = new Vector3(1,1,1);
			
			contextgrid[p] = blockie;
			
			ResultantRotation += 90;
		}
		IndexA++;

		// Raises 300 random cells by one after all blocks are placed, so these heights never reach
		// the scene.
		for (int i = 0; i<300; i++) 
		{
			int randomSelection = Random.Range(0, sizeofGrid);
			int heightriser = CellInfoArray[randomSelection].TerrainHeight;
			CellInfoArray[randomSelection].TerrainHeight = heightriser + 1;
			
		}

	}
}
