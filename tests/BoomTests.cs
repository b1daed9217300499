/*
 * Places bombs through Program.PlaceBomb, steps the host's frames and checks when each bomb goes
 * off, which flame pieces appear, which walls break, and how SetBomb.dem and the placement sound
 * follow. The constructor puts back every static the bombs read, because statics outlive a test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BoomTests
{
	public BoomTests()
	{
		Host.Reset();
		Items.item_fire = 1;
		SetBomb.dem = 0;
		UIControlls.checkActiveBom = false;
		BoardManager.mapObjectWall = new GameObject[BoardManager.columns, BoardManager.rows];
	}

	/// <summary>
	/// The tag WallBood marks wood and WallBrick marks brick, as Program.Board tags them, and the
	/// wall is recorded in mapObjectWall as the board records its walls.
	/// </summary>
	static GameObject LayWall(string tag, int x, int y)
	{
		GameObject prefab = Program.Prefab(tag, tag);
		prefab.AddComponent<Wall>();
		return BoardManager.mapObjectWall[x, y] = Object.Instantiate(prefab, new Vector3(x, y, 0f), Quaternion.identity) as GameObject;
	}

	static GameObject Place(int x, int y)
	{
		return Program.PlaceBomb(new Vector3(x, y, 0f));
	}

	[Fact]
	public void AfterThreeSecondsTheFlameRunsItsRangeAndBreaksTheFirstWoodWall()
	{
		Items.item_fire = 2;
		GameObject wood = LayWall("WallBood", 4, 1), woodBehind = LayWall("WallBood", 3, 1), brick = LayWall("WallBrick", 5, 2);
		GameObject bomb = Place(5, 1);
		// Six frames of 0.5 s reach 3 s with nothing gone off; the seventh, at 3.5 s, sets the
		// bomb off.
		Host.Run(3f, 0.5f);
		Assert.Contains(bomb, Host.Objects);
		Assert.Contains(wood, Host.Objects);
		Assert.DoesNotContain(Host.Objects, o => o.CompareTag("boom"));

		Host.Step(0.5f);
		Assert.DoesNotContain(bomb, Host.Objects);
		Assert.DoesNotContain(wood, Host.Objects);
		Assert.Null(BoardManager.mapObjectWall[4, 1]);
		Assert.Contains(woodBehind, Host.Objects);
		Assert.Contains(brick, Host.Objects);
		Assert.Equal(0, SetBomb.dem);
		string[] flames = Host.Objects.Where(o => o.CompareTag("boom"))
			.Select(o => o.name + " " + o.transform.position.x + "," + o.transform.position.y).OrderBy(f => f).ToArray();
		// With range 2 from (5,1), right lays a piece at 6 and an end at 7, up meets brick at
		// (5,2) and lays nothing, down has only an end at row 0, and left breaks the wood at (4,1)
		// with no piece and never reaches (3,1).
		Assert.Equal(new[] { "endBottom 5,0", "endRight 7,1", "mid 5,1", "right 6,1" }, flames);
	}

	[Fact]
	public void CheckActiveBomSetsItOffOnTheNextFrame()
	{
		GameObject bomb = Place(2, 2);
		Host.Step(0.1f);
		UIControlls.checkActiveBom = true;
		Assert.Contains(bomb, Host.Objects);
		Host.Step(0.1f);
		Assert.DoesNotContain(bomb, Host.Objects);
	}

	[Fact]
	public void CheckActiveBomAndTheTimerInOneFrameSetItOffOnce()
	{
		Place(2, 2);
		Host.Run(3f, 0.5f);
		UIControlls.checkActiveBom = true;
		Host.Step(0.5f);
		Assert.Equal(0, SetBomb.dem);
		Assert.Single(Host.Objects, o => o.name == "mid");
	}

	[Fact]
	public void OnlyABoomTaggedFlameSetsItOffAtOnce()
	{
		Place(1, 0);
		Host.Run(1f, 0.5f);
		GameObject reached = Place(2, 0), touched = Place(6, 0);
		GameObject stone = Program.Prefab("Stone", "Untagged");
		stone.AddComponent<Collider2D>();
		Object.Instantiate(stone, new Vector3(6f, 0f, 0f), Quaternion.identity);
		Host.Run(2.5f, 0.5f);
		Assert.Contains(reached, Host.Objects);

		// The first bomb's flames came at the end of the last frame. This frame's trigger pass
		// finds one on the bomb at (2,0), which goes off about 1.5 s early, while the untagged
		// stone at (6,0) sets nothing off.
		Host.Step(0.5f);
		Assert.DoesNotContain(reached, Host.Objects);
		Assert.Contains(touched, Host.Objects);
		Assert.Equal(1, SetBomb.dem);
	}

	[Fact]
	public void PlacementSoundPlaysOnlyWhenSoundIsOne()
	{
		PlayerPrefs.SetInt("sound", 1);
		GameObject loud = Place(2, 2);
		Host.Step(0.1f);
		PlayerPrefs.SetInt("sound", 0);
		GameObject quiet = Place(4, 4);
		Host.Step(0.1f);
		Assert.True(loud.GetComponent<AudioSource>().isPlaying);
		Assert.False(quiet.GetComponent<AudioSource>().isPlaying);
	}
}
