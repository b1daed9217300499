/*
 * Lays out the example's board for a saved level or for none, then checks what each level puts
 * where, using the live objects and the static wall grid. Each test starts from Host.Reset, so the
 * scene, the clock and PlayerPrefs are empty.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BoardTests
{
	public BoardTests()
	{
		Host.Reset();
	}

	/// <summary>
	/// Lays out the example's board for a saved level, or for none.
	/// </summary>
	static BoardManager Lay(int? level)
	{
		if (level != null)
			PlayerPrefs.SetInt(MapsController.KEY_CURRENT_LEVEL, level.Value);
		BoardManager board = Program.Board();
		Host.Add(board.gameObject);
		// Add has already sent Awake, and this first frame sends Start and Update, so the layout
		// is in place whichever of them builds it.
		Host.Step(0.1f);
		return board;
	}

	static GameObject[] Live(string name)
	{
		return Host.Objects.Where(o => o.name == name).ToArray();
	}

	static (int, int) Cell(GameObject gameObject)
	{
		return ((int)gameObject.transform.position.x, (int)gameObject.transform.position.y);
	}

	[Fact]
	public void NoSavedLevelLaysOutLevelOne()
	{
		BoardManager board = Lay(null);
		GameObject[] wood = Live("Wood"), brick = Live("Brick"), food = Live("Food"), enemies = Live("Enemy");

		Assert.Equal(1, board.idLevel);
		// The order is wood, brick, food, enemies. Level one's counts differ from the inspector
		// counts of 20, 5, 3 and 1 that Program.Board sets and level 31 keeps.
		Assert.Equal(new[] { 31, 10, 4, 2 }, new[] { wood.Length, brick.Length, food.Length, enemies.Length });
		Assert.Equal(2, board.getSum());
		Assert.All(wood.Concat(brick), w => Assert.Same(w, BoardManager.mapObjectWall[Cell(w).Item1, Cell(w).Item2]));
		// Food stands only on cells that hold wood, hidden under a wall.
		Assert.All(food, f => Assert.Contains(Cell(f), wood.Select(Cell)));
		Assert.All(enemies, e => Assert.Equal(Cell(e), (e.GetComponent<Enemy2>().x, e.GetComponent<Enemy2>().y)));
		Assert.Equal((0, 6), Cell(Assert.Single(Live("Player"))));
		(int, int)[] taken = wood.Concat(brick).Concat(enemies).Select(Cell).ToArray();
		Assert.DoesNotContain(taken.Concat(food.Select(Cell)), c => c.Item1 == 0);
		Assert.Equal(taken.Length, taken.Distinct().Count());
	}

	[Fact]
	public void LevelSixteenHidesTwoToFiveFood()
	{
		Lay(16);
		Assert.InRange(Live("Food").Length, 2, 5);
	}

	[Fact]
	public void LevelOutsideOneToThirtyKeepsTheInspectorCounts()
	{
		BoardManager board = Lay(31);
		Assert.Equal(new[] { 20, 5, 3, 1 }, new[] { Live("Wood").Length, Live("Brick").Length, Live("Food").Length, Live("Enemy").Length });
		Assert.Equal(1, board.getSum());
	}
}
