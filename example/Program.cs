// The host's part, as a Unity scene would play it: builds the prefabs and a BoardManager in code,
// steps frames and prints the board as text.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Prefab names and the character each prints as; a later one covers an earlier one on a cell.
	/// </summary>
	static readonly string[] Kinds = { "OuterWall", "Floor", "Food", "Wood", "Brick", "Enemy", "Player" };
	const string Marks = "#.fWBEP";

	public static void Main(string[] args)
	{
		if (args.Length > 0)
			PlayerPrefs.SetInt(MapsController.KEY_CURRENT_LEVEL, int.Parse(args[0]));
		BoardManager board = Board();
		Host.Add(board.gameObject);
		Host.Step(0.1f);
		Print(board);
		Vector3 cell = BombCell();
		PlaceBomb(cell);
		Console.WriteLine("bomb at (" + cell.x + ", " + cell.y + "), SetBomb.dem " + SetBomb.dem);
		Host.Run(3.5f, 0.1f);
		Print(board);
		Console.WriteLine("SetBomb.dem " + SetBomb.dem);
	}

	/// <summary>
	/// A BoardManager with its inspector fields set; the counts are what a level outside 1 to 30
	/// keeps.
	/// </summary>
	public static BoardManager Board()
	{
		BoardManager board = new GameObject("BoardManager").AddComponent<BoardManager>();
		board.outerWallTiles = new[] { Prefab("OuterWall", "Untagged") };
		board.floorTiles = new[] { Prefab("Floor", "Untagged") };
		board.foodTiles = new[] { Prefab("Food", "Untagged") };
		board.wallWoodTiles = new[] { Prefab("Wood", "WallBood") };
		board.wallWoodTiles[0].AddComponent<Wall>();
		board.wallBrickTiles = new[] { Prefab("Brick", "WallBrick") };
		board.enemyTiles = new[] { Prefab("Enemy", "Enemy") };
		board.enemyTiles[0].AddComponent<Enemy2>();
		board.thePlayer = Prefab("Player", "Untagged");
		Inspect(board, "wallWoodCount", new BoardManager.Count(20, 21));
		Inspect(board, "wallBrickCount", new BoardManager.Count(5, 6));
		Inspect(board, "foodCount", new BoardManager.Count(3, 4));
		Inspect(board, "EnemyMin", 1);
		Inspect(board, "EnemyMax", 2);
		return board;
	}

	public static GameObject Prefab(string name, string tag)
	{
		GameObject prefab = new GameObject(name);
		prefab.tag = tag;
		prefab.AddComponent<SpriteRenderer>();
		return prefab;
	}

	/// <summary>
	/// Places a bomb and counts it in SetBomb.dem, as placing a bomb does.
	/// </summary>
	public static GameObject PlaceBomb(Vector3 cell)
	{
		SetBomb.dem++;
		return UnityEngine.Object.Instantiate(Bomb(), cell, Quaternion.identity) as GameObject;
	}

	/// <summary>
	/// A bomb as Boom needs it: its sound, the explosion, and flame pieces named after Boom's fields,
	/// each tagged "boom".
	/// </summary>
	static GameObject Bomb()
	{
		GameObject bomb = Prefab("Bomb", "Untagged");
		bomb.AddComponent<Collider2D>();
		Boom boom = bomb.AddComponent<Boom>();
		boom.audioSetBom = bomb.AddComponent<AudioSource>();
		boom.sounddd = new GameObject("BoomNo");
		boom.sounddd.AddComponent<BoomNo>().audioNo = boom.sounddd.AddComponent<AudioSource>();
		foreach (string piece in new[] { "mid", "top", "bottom", "left", "right", "endTop", "endBottom", "endLeft", "endRight" })
		{
			GameObject flame = Prefab(piece, "boom");
			flame.AddComponent<Collider2D>();
			flame.AddComponent<BomBing>();
			Inspect(boom, piece, flame);
		}
		return bomb;
	}

	/// <summary>
	/// A free floor cell beside a wood wall, beside one that hides food where there is one.
	/// </summary>
	static Vector3 BombCell()
	{
		char[,] cells = Cells();
		Vector3 found = new Vector3(-1f, -1f, 0f);
		for (int x = 0; x < BoardManager.columns; x++)
			for (int y = 0; y < BoardManager.rows; y++)
				foreach ((int wallX, int wallY) in new[] { (x + 1, y), (x - 1, y), (x, y + 1), (x, y - 1) })
					if (cells[x + 1, y + 1] == '.' && cells[wallX + 1, wallY + 1] == 'W')
					{
						found = new Vector3(x, y, 0f);
						if (BoardManager.mapObjectItems[wallX, wallY] != null)
							return found;
					}
		return found;
	}

	/// <summary>
	/// Sets a serialized field, private or public, as the inspector does.
	/// </summary>
	static void Inspect(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
	}

	/// <summary>
	/// One character a cell of the board and its outer wall, from the live objects; row y = -1 is
	/// at [.., 0].
	/// </summary>
	static char[,] Cells()
	{
		char[,] cells = new char[BoardManager.columns + 2, BoardManager.rows + 2];
		foreach (GameObject gameObject in Host.Objects)
		{
			int kind = Array.IndexOf(Kinds, gameObject.name);
			int x = (int)gameObject.transform.position.x + 1, y = (int)gameObject.transform.position.y + 1;
			if (kind >= 0 && Marks.IndexOf(cells[x, y]) < kind)
				cells[x, y] = Marks[kind];
		}
		return cells;
	}

	static void Print(BoardManager board)
	{
		char[,] cells = Cells();
		Console.WriteLine("level " + board.idLevel);
		for (int y = cells.GetLength(1) - 1; y >= 0; y--)
			Console.WriteLine(new string(Enumerable.Range(0, cells.GetLength(0)).Select(x => cells[x, y]).ToArray()));
		Console.WriteLine(string.Join(", ", Kinds.Select(k => k + " " + Host.Objects.Count(o => o.name == k))) + "; getSum() " + board.getSum());
	}
}
