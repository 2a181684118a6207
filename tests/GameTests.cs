/*
 * Drives the game through Program.Start and Program.Step, the path a typed line takes, and checks
 * positions, GUI text and logged errors after each frame. The constructor loads a fresh Scene1 for
 * each test, and that load clears the engine's object and started-script lists. Application.quit
 * survives a load, so it is reset by hand. At is the inverse of Program.CellOf, and the Place
 * helpers put objects on chosen cells before a step.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// One class, so that the tests, which share the engine's static state, run one at a time.
public class GameTests
{
	// What the host logs: a script's exception, such as a GUI call outside OnGUI.
	readonly StringWriter errors = new StringWriter();

	public GameTests()
	{
		// Send writes script exceptions to Console.Error, so an empty string here means no script
		// threw during the steps.
		Console.SetError(errors);
		// A level load leaves this flag alone, so a test that clicked Exit would otherwise leave
		// it true for the next one.
		Application.quit = false;
		Program.Start();
	}

	static GameObject Player => GameObject.FindGameObjectWithTag("Player");
	static Movement Walker => Player.GetComponent<Movement>();
	static move Frog => GameObject.FindGameObjectWithTag("enemy").GetComponent<move>();
	static GameObject[] VisibleBoxes => GameObject.FindGameObjectsWithTag("Box").Where(b => b.GetComponent<SpriteRenderer>().enabled).ToArray();

	/// <summary>
	/// Cell (10, 1) gives (-4.68 + 5, -5.3 + 0.5) = (0.32, -4.8), one cell above the player's
	/// starting cell (10, 0).
	/// </summary>
	static Vector3 At(int x, int y) => new Vector3(-4.68f + 0.5f * x, -5.3f + 0.5f * y, 0);

	static void Place(GameObject o, int x, int y) => o.transform.position = At(x, y);

	/// <summary>
	/// Sets the transform and the fields enex and eney together, so the two agree before the next
	/// step.
	/// </summary>
	static void PlaceFrog(int x, int y)
	{
		Place(Frog.gameObject, x, y);
		Frog.enex = x;
		Frog.eney = y;
	}

	/// <summary>
	/// Allows 0.05 units either way, a tenth of a cell, for float rounding.
	/// </summary>
	static void AssertAt(GameObject o, int x, int y)
	{
		Assert.InRange(o.transform.position.x, At(x, y).x - 0.05f, At(x, y).x + 0.05f);
		Assert.InRange(o.transform.position.y, At(x, y).y - 0.05f, At(x, y).y + 0.05f);
	}

	[Fact]
	public void StartPlacesFourBoxesAndWaitsForOk()
	{
		var boxes = VisibleBoxes;
		Assert.Equal(4, boxes.Length);
		foreach (var box in boxes)
			AssertAt(box, Program.CellOf(box)[0], Program.CellOf(box)[1]);
		Assert.All(boxes.Take(3), b => Assert.Contains(Program.CellOf(b)[0], new[] { 3, 5, 7, 10, 12, 14, 16 }));
		Assert.All(boxes.Take(3), b => Assert.Contains(Program.CellOf(b)[1], new[] { 4, 6, 8 }));
		Assert.Contains(Program.CellOf(boxes[3])[0], new[] { 7, 10, 12, 14, 16, 18 });
		Assert.Contains(Program.CellOf(boxes[3])[1], new[] { 10, 12, 14, 16 });
		Assert.Contains("Instructions .", GUI.drawn);
		Assert.Equal("", errors.ToString());
		Program.Step("up");
		Assert.Equal(0, Walker.yplayer);
		Program.Step("Ok !");
		Program.Step("up");
		Assert.Equal(1, Walker.yplayer);
	}

	[Fact]
	public void ArrowMovesOneCellPastTheEdgeIsRefusedAndTheFrogStepsTwice()
	{
		Program.Step("Ok !");
		Program.Step("down");
		Assert.Equal(0, Walker.yplayer);
		AssertAt(Player, 10, 0);
		// (0, 19) is the frog's starting cell: (-4.68, 4.2) gives (0 / 0.5, 9.5 / 0.5) = (0, 19).
		Assert.Equal(new[] { 0, 19 }, new[] { Frog.enex, Frog.eney });
		Program.Step("up");
		Assert.Equal(1, Walker.yplayer);
		AssertAt(Player, 10, 1);
		// enex plus 19 minus eney is the distance walked right and down from (0, 19), and one
		// arrow step is expected to make it 2.
		Assert.Equal(2, Frog.enex + 19 - Frog.eney);
		AssertAt(Frog.gameObject, Frog.enex, Frog.eney);
	}

	[Fact]
	public void MenuStopsArrowsUntilResumeRestartsAndExits()
	{
		Program.Step("Ok !");
		Program.Step("p");
		Assert.Contains("What do you want to do now ?!", GUI.drawn);
		Program.Step("up");
		Assert.Equal(0, Walker.yplayer);
		Program.Step("Resume .");
		Program.Step("up");
		Assert.Equal(1, Walker.yplayer);
		var before = Player;
		Program.Step("p");
		// Still 2 after the second p, so only the unpaused up has moved the frog.
		Assert.Equal(2, Frog.enex + 19 - Frog.eney);
		Program.Step("Restart .");
		Assert.NotSame(before, Player);
		Assert.Equal(0, Walker.yplayer);
		Assert.Contains("Instructions .", GUI.drawn);
		Program.Step("p");
		Program.Step("Exit .");
		Assert.True(Application.quit);
	}

	[Fact]
	public void GiftBoxIsTakenAndGivesAGift()
	{
		Program.Step("Ok !");
		var box = VisibleBoxes[0];
		// Cell (10, 1) is where the up arrow takes the player from (10, 0), so this step lands the
		// player on the box.
		Place(box, 10, 1);
		Program.Step("up");
		Assert.DoesNotContain(box, GameObject.FindGameObjectsWithTag("Box"));
		Assert.Contains("a Gift !", GUI.drawn);
		Program.Step("Discover it .");
		AssertAt(Player, Walker.xplayer, Walker.yplayer);
		AssertAt(Frog.gameObject, Frog.enex, Frog.eney);
		Assert.True(Walker.work);
	}

	[Fact]
	public void ReachingHomeWinsAndPlayAgainRestarts()
	{
		Program.Step("Ok !");
		Program.Step("up");
		// Home at (4.84, 4.19) gives (9.52 / 0.5, 9.49 / 0.5), which rounds to (19, 19), one cell
		// right of (18, 19).
		Place(Player, 18, 19);
		Walker.xplayer = 18;
		Walker.yplayer = 19;
		Program.Step("right");
		Assert.Contains("You won !!", GUI.drawn);
		Assert.Contains("You made 2 moves .", GUI.drawn);
		Program.Step("Play Again .");
		Assert.Equal(10, Walker.xplayer);
		Assert.Contains("Instructions .", GUI.drawn);
	}

	[Fact]
	public void FrogReachingThePlayerLosesAndTryAgainRestarts()
	{
		Program.Step("Ok !");
		// The frog is put two cells above (10, 0) just before the player steps up toward it.
		PlaceFrog(10, 2);
		Program.Step("up");
		Assert.Null(Player);
		Assert.Contains("unfortunately you`ve lost .", GUI.drawn);
		Assert.DoesNotContain("You won !!", GUI.drawn);
		Assert.Equal("", errors.ToString());
		Program.Step("Try Again .");
		Assert.NotNull(Player);
		Assert.Equal(new[] { 0, 19 }, new[] { Frog.enex, Frog.eney });
	}

	[Fact]
	public void FrogOnABoxMovesTheBoxElsewhere()
	{
		Program.Step("Ok !");
		PlaceFrog(10, 5);
		var box = VisibleBoxes[0];
		// The box lies two cells below the frog, the frog ends on (10, 3), and the box is gone
		// from the scene.
		Place(box, 10, 3);
		Program.Step("up");
		Assert.Equal(new[] { 10, 3 }, new[] { Frog.enex, Frog.eney });
		Assert.DoesNotContain(box, GameObject.FindGameObjectsWithTag("Box"));
		// The count stays at 4, so a new visible box has taken the place of the removed one.
		Assert.Equal(4, VisibleBoxes.Length);
	}

	[Fact]
	public void RegeLeavesWhenThePlayerTouchesIt()
	{
		// Made after Start's level load, so it sits in GameObject.all beside Scene1's objects
		// until the next load.
		var gift = new GameObject("gift") { tag = "gift" };
		gift.AddComponent<Collider>();
		gift.AddComponent<Rege>();
		Place(gift, 10, 1);
		Program.Step("Ok !");
		Program.Step("up");
		Assert.Null(GameObject.FindGameObjectWithTag("gift"));
	}
}
