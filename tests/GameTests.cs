/*
 * Plays the game scene through the host after a song is put into the container before the load.
 * Tapping the highlighted flake in a row sounds, scores and restacks rows. A wrong flake, or rows
 * reaching the line, opens the fail menu, which spends or banks coins. StartSong must run before
 * controller or Highlighted is used, because it loads the scene and looks up the controller
 * afresh.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : HostTest
{
	DKeyController controller;

	void StartSong(params string[] song)
	{
		// The notes go in before the load so the game scene starts with them; the container
		// outlives the load.
		Find<DSong>("SongContainer").song.AddRange(song);
		Application.LoadLevel("DScene");
		Run("wait 0.1");
		controller = Find<DKeyController>("NotePlayer");
	}

	Transform Highlighted(int row)
	{
		// Single makes each call also check that exactly one key in the row is highlighted, and it
		// throws on none or several.
		return Enumerable.Range(0, controller.keys[row].childCount).Select(controller.keys[row].GetChild).Single(k => k.GetComponent<DKey>().isHighlighted);
	}

	// Also checks the score formula and a listener hearing the press
	[Fact]
	public void RightFlakeSoundsScoresAndMovesThePassedRowToTheTop()
	{
		StartSong("D", "G", "G");
		Run("tap 540 1710");
		Assert.True(controller.go);
		Transform flake = Highlighted(1);
		Vector3 pressedAt = Vector3.zero;
		flake.GetComponent<DKey>().AddOnMouseDownListener(data => pressedAt = flake.position);
		string output = Tap(flake);
		Assert.Contains("sound: NotePlayer flake pitch 1.122", output);
		// Points grow with the pressed flake's distance from (0, -540) on a 1080 scale: a press at
		// (0, 540) lies 1080 away and earns 100.
		int points = Mathf.RoundToInt(Vector2.Distance(pressedAt, new Vector2(0, -540)) / 1080 * 100);
		// The score starts at zero, so the gain and the total are both the points.
		Assert.Equal("(+" + points + ") Score: " + points, controller.scoreTxt.text);
		Assert.Equal("G", controller.noteTxt.text);
		// After the passed row moves to the top, row 0 sits 82 above row 7, compared to three
		// decimal places.
		Assert.Equal(82, controller.keys[0].localPosition.y - controller.keys[7].localPosition.y, 3);
		Assert.Equal("Hex (6)", Highlighted(0).name);
		Assert.NotNull(GameObject.Find("Explosion"));
		Run("wait 0.5");
		Assert.Null(GameObject.Find("Explosion"));
		Assert.True(controller.speed > 100);
	}

	// The note-to-key mapping, wrapping round to the song's start
	[Fact]
	public void RowsHighlightTheKeyOfEachNote()
	{
		StartSong("a", "C#", "d", "F#", "g");
		string[] keys = Enumerable.Range(1, 7).Select(row => Highlighted(row).name).ToArray();
		// The five notes fill rows 1 to 5, and rows 6 and 7 wrap round to the first two notes'
		// keys.
		Assert.Equal(new[] { "Hex", "Hex (2)", "Hex (3)", "Hex (5)", "Hex (-1)", "Hex", "Hex (2)" }, keys);
		Assert.DoesNotContain(Enumerable.Range(0, controller.keys[0].childCount), k => controller.keys[0].GetChild(k).GetComponent<DKey>().isHighlighted);
	}

	[Fact]
	public void ResetStacksARowAboveTheTopOne()
	{
		StartSong("E");
		controller.keys[2].GetChild(0).GetComponent<DKey>().Reset(2);
		Assert.Equal(controller.keys[7].localPosition.y + 100, controller.keys[2].localPosition.y);
		Assert.Equal(2, controller.lastToTop);
	}

	[Fact]
	public void WrongFlakeOrTheLineOpensTheFailMenu()
	{
		StartSong("E", "E");
		Run("tap 540 1710");
		Tap(controller.keys[1].GetChild(0));
		Assert.True(controller.hasFailed);
		Assert.Null(GameObject.Find("OpenMenu"));
		Run("wait 0.5");
		Assert.Equal("Score: 0", Find<Text>("FinalScore").text);
		Assert.Equal("0(+0)", Find<Text>("Coins").text);

		// Restarts the host for the second case, so StartSong loads a fresh game.
		Host.Start();
		StartSong("E", "E");
		Run("tap 540 1710");
		// A high speed lets the rows reach the line with no tap.
		controller.speed = 5000;
		Run("wait 0.5");
		Assert.False(controller.go);
		Assert.NotNull(GameObject.Find("FailMenu"));
	}

	// Also checks the coin rounding
	[Fact]
	public void ContinueCostsCoinsAndHomeBanksTheScore()
	{
		StartSong("E", "E");
		Tap(controller.keys[1].GetChild(0));
		// With no coins, the tap at 540 1720 only fades in the NoCoins text, which fades out again
		// within a second.
		Run("wait 0.5", "tap 540 1720", "wait 0.2");
		Assert.True(Find<Text>("NoCoins").color.a > 0);
		Assert.False(controller.go);
		Run("wait 1");
		Assert.Equal(0, Find<Text>("NoCoins").color.a, 3);

		PlayerPrefs.SetInt("Coins", 600);
		float y = controller.keys[3].position.y;
		Run("tap 540 1720");
		Assert.True(controller.go);
		// 600 coins less the 500 that continuing costs leaves 100.
		Assert.Equal(100, PlayerPrefs.GetInt("Coins"));
		Assert.True(controller.keys[3].position.y > y + 1800);

		controller.score = 57;
		controller.menu.Fail();
		// The text shows the new total and then the gain, and a score of 57 gives 5 coins, not the
		// 6 that rounding to nearest would give.
		Assert.Equal("105(+5)", Find<Text>("Coins").text);
		Run("wait 0.5", "tap 540 1620", "wait 0.1");
		Assert.Equal("DTitle", Application.loadedLevelName);
		// Returning to the title leaves the 105 coins stored.
		Assert.Equal(105, PlayerPrefs.GetInt("Coins"));
	}
}
