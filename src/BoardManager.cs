using UnityEngine;
using System;
using System.Collections.Generic;
using Random = UnityEngine.Random;

/// <summary>
/// Builds a columns x rows board from per-level counts. Walls and enemies draw from one pool of
/// free cells, so no two share a cell. Food goes only under walls tagged WallBood.
/// </summary>
public class BoardManager : MonoBehaviour
{
	
	/// <summary>
	/// Used with integer Random.Range, so minimum is inclusive and maximum exclusive. Count(31, 32)
	/// always yields 31.
	/// </summary>
	[Serializable]
	public class Count
	{
		public int minimum;
		public int maximum;
		
		public Count (int min, int max)
		{
			minimum = min;
			maximum = max;
		}
	}

	/// <summary>
	/// Static and shared by every BoardManager. The map arrays are sized from these in Awake, so
	/// change them before then.
	/// </summary>
	public static int columns=18; 											//Number of columns in our game board.
	public static int rows=10;              									//Number of rows in our game board.

	[SerializeField] private Count wallWoodCount;								//Lower and upper limit for our random number of walls per level.
	[SerializeField] private Count wallBrickCount;
	[SerializeField] private Count foodCount;
	public GameObject thePlayer;
	[SerializeField] private int EnemyMin;
	[SerializeField] private int EnemyMax;

	public GameObject[] wallWoodTiles;										//Array of wall prefabs.
	public GameObject[] wallBrickTiles;										//Array of wall prefabs.
	public GameObject[] floorTiles;											//Array of floor prefabs.
	public GameObject[] foodTiles;											//Array of food prefabs.
	public GameObject[] enemyTiles;											//Array of enemy prefabs.
	public GameObject[] outerWallTiles;										//Array of outer tile prefabs.
	
	private Transform boardHolder;											//A variable to store a reference to the transform of our Board object.
	public static GameObject[,] mapObject;	
	public static GameObject[,] mapObjectWall;	
	public static GameObject[,] mapObjectItems;	
	public static List <Vector3> gridPositions = new List <Vector3> ();		//A list of possible locations to place tiles.
	private List <Vector3> itemPosition = new List<Vector3>();
	int sumEnemy;
	public int idLevel;


	void Awake(){
		// Defaults to level 1 when no level has been saved.
		idLevel = PlayerPrefs.GetInt (MapsController.KEY_CURRENT_LEVEL, 1);
		// Levels outside 1 to 30 keep the values set in the inspector.
		setUpLevel();
		mapObject = new GameObject[columns, rows];
		mapObjectWall = new GameObject[columns, rows];
		mapObjectItems = new GameObject[columns, rows];
	}

	void Start(){
		// SetupScene must run after this, or the enemy count it builds is reset to zero.
		sumEnemy = 0;
		SetupScene ();
	}

	/// <summary>
	/// With an exclusive maximum, each pair gives a fixed count except food on level 16. For
	/// example, level 1 gives 31 wood walls, 10 brick walls, 4 food and 2 enemies.
	/// </summary>
	public void setUpLevel(){
		if (idLevel == 1) {
			wallWoodCount = new Count(31, 32);
			wallBrickCount = new Count (10, 11);
			foodCount= new Count(4, 5);
			EnemyMin = 2;
			EnemyMax = 3;
		}else if(idLevel == 2){
			wallWoodCount = new Count(32, 33);
			wallBrickCount = new Count (11, 12);
			foodCount= new Count(5, 6);
			EnemyMin = 4;
			EnemyMax = 5;
		}else if(idLevel == 3){
			wallWoodCount = new Count(33, 34);
			wallBrickCount = new Count (11, 12);
			foodCount= new Count(5, 6);
			EnemyMin = 5;
			EnemyMax = 6;
		}else if(idLevel == 4){
			wallWoodCount = new Count(34, 35);
			wallBrickCount = new Count (11, 12);
			foodCount= new Count(5, 6);
			EnemyMin = 6;
			EnemyMax = 7;
		}else if(idLevel == 5){
			wallWoodCount = new Count(35, 36);
			wallBrickCount = new Count (13, 14);
			foodCount= new Count(6, 7);
			EnemyMin = 7;
			EnemyMax = 8;
		}else if(idLevel == 6){
			wallWoodCount = new Count(36, 37);
			wallBrickCount = new Count (13, 14);
			foodCount= new Count(6, 7);
			EnemyMin = 8;
			EnemyMax = 9;
		}else if(idLevel == 7){
			wallWoodCount = new Count(38, 39);
			wallBrickCount = new Count (13, 14);
			foodCount= new Count(6, 7);
			EnemyMin = 9;
			EnemyMax = 10;
		}else if(idLevel == 8){
			wallWoodCount = new Count(39, 40);
			wallBrickCount = new Count (14, 15);
			foodCount= new Count(7, 8);
			EnemyMin = 10;
			EnemyMax = 11;
		}else if(idLevel == 9){
			wallWoodCount = new Count(40, 41);
			wallBrickCount = new Count (13, 14); foodCount= new Count(6, 7);
			EnemyMin = 11;
			EnemyMax = 12;
		}else if(idLevel == 10){
			wallWoodCount = new Count(41, 42);
			wallBrickCount = new Count (13, 14);
			foodCount= new Count(6, 7);
			EnemyMin = 12;
			EnemyMax = 13;
		}else if(idLevel == 11){
			wallWoodCount = new Count(41, 42);
			wallBrickCount = new Count (14, 15);
			foodCount= new Count(6, 7);
			EnemyMin = 13;
			EnemyMax = 14;
		}else if(idLevel == 12){
			wallWoodCount = new Count(41, 42);
			wallBrickCount = new Count (14, 15);
			foodCount= new Count(6, 7);
			EnemyMin = 14;
			EnemyMax = 15;
		}else if(idLevel == 13){
			wallWoodCount = new Count	(41, 42);
			wallBrickCount = new Count (14, 15);
			foodCount= new Count(6, 7);
			EnemyMin = 15;
			EnemyMax = 16;
		}else if(idLevel == 14){
			wallWoodCount = new Count(42, 43);
			wallBrickCount = new Count (14, 15);
			foodCount= new Count(5, 6);
			EnemyMin = 15;
			EnemyMax = 16;
		}else if(idLevel == 15){
			wallWoodCount = new Count(42, 43);
			wallBrickCount = new Count (14, 15);
			foodCount= new Count(5, 6);
			EnemyMin = 16;
			EnemyMax = 17;
		}else if(idLevel == 16){
			wallWoodCount = new Count(42, 43);
			wallBrickCount = new Count (14, 15);
			// The only real range: 2 to 5 food.
			foodCount= new Count(2, 6);
			EnemyMin = 17;
			EnemyMax = 18;
		}else if(idLevel == 17){
			wallWoodCount = new Count(42, 43);
			wallBrickCount = new Count (14, 15);
			foodCount= new Count(5, 6);
			EnemyMin = 18;
			EnemyMax = 19;
		}else if(idLevel == 18){
			wallWoodCount = new Count(42, 43);
			wallBrickCount = new Count (14, 15);
			foodCount= new Count(5, 6);
			EnemyMin = 19;
			EnemyMax = 20;
		}else if(idLevel == 19){
			wallWoodCount = new Count(42, 43);
			wallBrickCount = new Count (14, 15);
			foodCount= new Count(5, 6);
			EnemyMin = 20;
			EnemyMax = 21;
		}else if(idLevel == 20){
			wallWoodCount = new Count(42, 43);
			wallBrickCount = new Count (14, 15);
			foodCount= new Count(5, 6);
			EnemyMin = 20;
			EnemyMax = 21;
		}else if(idLevel == 21){
			wallWoodCount = new Count(42, 43);
			wallBrickCount = new Count (14, 15);
			foodCount= new Count(5, 6);
			EnemyMin = 20;
			EnemyMax = 21;
		}else if(idLevel == 22){
			wallWoodCount = new Count(42, 43);
			wallBrickCount = new Count (14, 15);
			foodCount= new Count(5, 6);
			EnemyMin = 20;
			EnemyMax = 21;
		}else if(idLevel == 23){
			wallWoodCount = new Count(42, 43);
			wallBrickCount = new Count (14, 15);
			foodCount= new Count(5, 6);
			EnemyMin = 20;
			EnemyMax = 21;
		}else if(idLevel == 24){
			wallWoodCount = new Count(42, 43);
			wallBrickCount = new Count (14, 15);
			foodCount= new Count(5, 6);
			EnemyMin = 20;
			EnemyMax = 21;
		}else if(idLevel == 25){
			wallWoodCount = new Count(42, 43);
			wallBrickCount = new Count (14, 15);
			foodCount= new Count(5, 6);
			EnemyMin = 20;
			EnemyMax = 21;
		}else if(idLevel == 26){
			wallWoodCount = new Count(42, 43);
			wallBrickCount = new Count (14, 15);
			foodCount= new Count(5, 6);
			EnemyMin = 20;
			EnemyMax = 21;
		}else if(idLevel == 27){
			wallWoodCount = new Count(42, 43);
			wallBrickCount = new Count (14, 15);
			foodCount= new Count(5, 6);
			EnemyMin = 22;
			EnemyMax = 23;
		}else if(idLevel == 28){
			wallWoodCount = new Count(42, 43);
			wallBrickCount = new Count (14, 15);
			foodCount= new Count(5, 6);
			EnemyMin = 23;
			EnemyMax = 24;
		}else if(idLevel == 29){
			wallWoodCount = new Count(42, 43);
			wallBrickCount = new Count (14, 15);
			foodCount= new Count(5, 6);
			EnemyMin = 24;
			EnemyMax = 25;
		}else if(idLevel == 30){
			wallWoodCount = new Count(42, 43);
			wallBrickCount = new Count (14, 15);
			foodCount= new Count(5, 6);
			// Largest draw from the pool: 42 + 14 walls + 29 enemies = 85 of its 170 cells.
			EnemyMin = 29;
			EnemyMax = 30;
		}
	}

	//Clears our list gridPositions and prepares it to generate a new board.
	void InitialiseList ()
	{

		//Clear our list gridPositions.
		gridPositions.Clear ();
		// The pool below starts at x = 1, so column 0, where the player spawns, never gets random
		// objects. That leaves 17 x 10 = 170 cells.
		itemPosition.Clear ();
		//Loop through x axis (columns).
		for (int x = 1; x < columns; x++)
		{
			//Within each column, loop through y axis (rows).
			for (int y = 0; y < rows; y++)
			{
				//At each index add a new Vector3 to our list with the x and y coordinates of that position.
				gridPositions.Add (new Vector3 (x, y, 0f));
			}
		}
	}
	
	
	//Sets up the outer walls and floor (background) of the game board.
	void BoardSetup ()
	{
		//Instantiate Board and set boardHolder to its transform.
		boardHolder = new GameObject("Board").transform;
		
		//Loop along x axis, starting from -1 (to fill corner) with floor or outerwall edge tiles.
		for(int x = -1; x < columns + 1; x++)
		{
			//Loop along y axis, starting from -1 to place floor or outerwall tiles.
			for(int y = -1; y < rows + 1; y++)
			{
				//Choose a random tile from our array of floor tile prefabs and prepare to instantiate it.
				GameObject toInstantiate = floorTiles[Random.Range (0,floorTiles.Length)];
				
				//Check if we current position is at board edge, if so choose a random outer wall prefab from our array of outer wall tiles.
				if(x == -1 || x == columns|| y == -1 || y == rows)
					toInstantiate = outerWallTiles [Random.Range (0, outerWallTiles.Length)];	
				// The top outer row (y == rows) gets order 0. Every other row gets 200 - y: 201 at
				// y = -1 down to 191 at y = 9. The order is set on the prefab before Instantiate,
				// so the new instance takes it.
				if(y == rows){
					toInstantiate.GetComponent<SpriteRenderer>().sortingOrder = (10- y);
				}else{
					toInstantiate.GetComponent<SpriteRenderer>().sortingOrder = (200 - y);
				}
				//Instantiate the GameObject instance using the prefab chosen for toInstantiate at the Vector3 corresponding to current grid position in loop, cast it to GameObject.
				GameObject instance =
					Instantiate (toInstantiate, new Vector3 (x, y, 0f), Quaternion.identity) as GameObject;

				//Set the parent of our newly instantiated object instance to boardHolder, this is just organizational to avoid cluttering hierarchy.
				instance.transform.SetParent (boardHolder);
			}
		}
	}
	
	
	//RandomPosition returns a random position from our list gridPositions.
	Vector3 RandomPositions()
	{
		//Declare an integer randomIndex, set it's value to a random number between 0 and the count of items in our List gridPositions.
		int randomIndex = Random.Range (0, gridPositions.Count);
		
		//Declare a variable of type Vector3 called randomPosition, set it's value to the entry at randomIndex from our List gridPositions.
		Vector3 randomPosition = gridPositions[randomIndex];
		
		//Remove the entry at randomIndex from the list so that it can't be re-used.
		gridPositions.RemoveAt (randomIndex);
		
		//Return the randomly selected Vector3 position.
		return randomPosition;
	}

	/// <summary>
	/// Picks a count from [minimum, maximum) and removes each used cell from gridPositions. Asking
	/// for more cells than remain makes RandomPositions index an empty list and throw
	/// ArgumentOutOfRangeException.
	/// </summary>
	void LayoutObjectAtRandom (GameObject[] tileArray, int minimum, int maximum)
	{

		//Choose a random number of objects to instantiate within the minimum and maximum limits
		int objectCount = Random.Range (minimum, maximum);

		//Instantiate objects until the randomly chosen limit objectCount is reached
		for (int i = 0; i < objectCount; i++)
		{
			//Choose a position for randomPosition by getting a random position from our list of available Vector3s stored in gridPosition
			Vector3 randomPosition = RandomPositions();
			
			//Choose a random tile from tileArray and assign it to tileChoice
			GameObject tileChoice = tileArray [Random.Range(0, tileArray.Length)];
			
			// Lower rows get higher order: y = 0 gives 100, y = 9 gives 91.
			tileChoice.GetComponent<SpriteRenderer>().sortingOrder = (int)(100 - randomPosition.y);

			//Instantiate tileChoice at the position returned by RandomPosition with no change in rotation
			GameObject instance = Instantiate (tileChoice, randomPosition, Quaternion.identity) as GameObject;
			
			// The tag is read from the prefab. Only enemies are counted and told their grid cell.
			if(tileChoice.gameObject.CompareTag("Enemy")){
				sumEnemy ++;
				instance.GetComponent<Enemy2>().SetPosition((int)randomPosition.x, (int)randomPosition.y);
			}
			mapObject[(int)randomPosition.x, (int)randomPosition.y] = tileChoice;
		}
	}

	/// <summary>
	/// Draws from the same gridPositions pool as RandomPositions, so walls and enemies never
	/// overlap.
	/// </summary>
	Vector3 WallRandomPositions()
	{
		//Declare an integer randomIndex, set it's value to a random number between 0 and the count of items in our List gridPositions.
		int randomIndex = Random.Range (0, gridPositions.Count);
		
		//Declare a variable of type Vector3 called randomPosition, set it's value to the entry at randomIndex from our List gridPositions.
		Vector3 randomPosition = gridPositions[randomIndex];
		
		//Remove the entry at randomIndex from the list so that it can't be re-used.
		gridPositions.RemoveAt (randomIndex);

		//Return the randomly selected Vector3 position.
		return randomPosition;
	}

	/// <summary>
	/// Also records the cell of each WallBood wall as a hiding spot for food.
	/// </summary>
	void LayoutObjectAtRandomWall (GameObject[] tileArray, int minimum, int maximum)
	{
		//Choose a random number of objects to instantiate within the minimum and maximum limits
		int objectCount = Random.Range (minimum, maximum);
		
		//Instantiate objects until the randomly chosen limit objectCount is reached
		for (int i = 0; i < objectCount; i++)
		{
			//Choose a position for randomPosition by getting a random position from our list of available Vector3s stored in gridPosition
			Vector3 randomPosition = WallRandomPositions();

			//Choose a random tile from tileArray and assign it to tileChoice
			GameObject tileChoice = tileArray [Random.Range(0, tileArray.Length)];

			tileChoice.GetComponent<SpriteRenderer>().sortingOrder = (int)(100 - randomPosition.y);
			//Instantiate tileChoice at the position returned by RandomPosition with no change in rotation
			GameObject instance = Instantiate (tileChoice, randomPosition, Quaternion.identity) as GameObject;
			mapObjectWall [(int)randomPosition.x, (int)randomPosition.y] = instance;
			if(tileChoice.gameObject.CompareTag("WallBood")){
				// Food is placed at depth z = 10 on the wall's cell.
				itemPosition.Add (new Vector3 ((int)randomPosition.x, (int)randomPosition.y, 10));
			}
		}
	}

	/// <summary>
	/// Each cell is removed after use, so a wall hides at most one item. An empty itemPosition
	/// throws.
	/// </summary>
	Vector3 ItemRandomPositions()
	{
		//Declare an integer randomIndex, set it's value to a random number between 0 and the count of items in our List itemPosition.
		int randomIndex = Random.Range (0, itemPosition.Count);
		
		//Declare a variable of type Vector3 called randomPosition, set it's value to the entry at randomIndex from our List itemPosition.
		Vector3 randomPosition = itemPosition[randomIndex];
		
		//Remove the entry at randomIndex from the list so that it can't be re-used.
		itemPosition.RemoveAt (randomIndex);
		
		//Return the randomly selected Vector3 position.
		return randomPosition;
	}

	/// <summary>
	/// Needs at least as many WallBood walls as food to place, so it must run after both wall
	/// layouts.
	/// </summary>
	void LayoutObjectAtRandomItem (GameObject[] tileArray, int minimum, int maximum)
	{
		//Choose a random number of objects to instantiate within the minimum and maximum limits
		int objectCount = Random.Range (minimum, maximum);
		
		//Instantiate objects until the randomly chosen limit objectCount is reached
		for (int i = 0; i < objectCount; i++)
		{
			//Choose a position for randomPosition by getting a random position from our list of available Vector3s stored in itemPosition
			Vector3 randomPosition = ItemRandomPositions();

			//Choose a random tile from tileArray and assign it to tileChoice
			GameObject tileChoice = tileArray [Random.Range(0, tileArray.Length)];
			// 20 - y, lower than the 100 - y given to the wall on the same cell.
			tileChoice.GetComponent<SpriteRenderer>().sortingOrder = (int)(20 - randomPosition.y );
			//Instantiate tileChoice at the position returned by ItemRandomPositions with no change in rotation
			Instantiate (tileChoice, randomPosition, Quaternion.identity);
			mapObjectItems [(int)randomPosition.x, (int)randomPosition.y] = tileChoice;

		}
	}

	/// <summary>
	/// sumEnemy counts only prefabs tagged Enemy during layout.
	/// </summary>
	public void setSum(int _dem){
		sumEnemy = _dem;
	}
	
	public int getSum(){
		return sumEnemy; 
	}
	//SetupScene initialized our level and calls the previous functions to lay out the game board
	public void SetupScene ()
	{
		//Creates the outer walls and floor.
		BoardSetup ();
		
		//Reset our list of gridpositions.
		InitialiseList ();

		// Column 0 is outside the pool, so nothing random lands in the player's column.
		Instantiate (thePlayer, new Vector3 (0f, 6f, 10f), Quaternion.identity);
		//Instantiate a random number of wall tiles based on minimum and maximum, at randomized positions.
		//Instantiate a random number of enemy based on minimum and maximum, at a randomized positions.
		LayoutObjectAtRandomWall (wallWoodTiles, wallWoodCount.minimum, wallWoodCount.maximum);
		// Wall layouts must come before food, since food draws only from the spots they record.
		LayoutObjectAtRandomWall (wallBrickTiles, wallBrickCount.minimum, wallBrickCount.maximum);
		LayoutObjectAtRandomItem(foodTiles, foodCount.minimum, foodCount.maximum);
		LayoutObjectAtRandom(enemyTiles, EnemyMin, EnemyMax);

	}
}
