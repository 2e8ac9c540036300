/*
 * Exercises the title scene. Its piano keys sound on release, its song list and scene keys load
 * other scenes, and escape leaves or quits. The ad timer keeps counting across visits to other
 * scenes.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TitleTests : HostTest
{
	[Fact]
	public void KeySoundsAtItsPitchAndShowsOnTexWhilePressed()
	{
		Run("wait 0.1");
		RawImage key = Object.FindObjectsOfType<DTitleKey>()[4].GetComponent<RawImage>();
		Input.mousePosition = new Vector3(690, 800);
		// The first frame moves the pointer onto the key with no button held, so the next frame
		// sees a fresh press.
		Application.Frame();
		Input.mouseButtonHeld = true;
		Application.Frame();
		// The key shows key_on while it is held, and the sound comes only after release.
		Assert.Equal("key_on", key.texture.name);
		Input.mouseButtonHeld = false;
		Assert.Contains("sound: Main Camera piano pitch 1.498", Run("wait 0.02"));
		Assert.Equal("key_off", key.texture.name);
	}

	// Moving off the key while held cancels the press
	[Fact]
	public void ReleaseOffTheKeyDoesNothing()
	{
		Run("wait 0.1");
		Input.mousePosition = new Vector3(690, 800);
		Application.Frame();
		Input.mouseButtonHeld = true;
		Application.Frame();
		// The release happens off the key, so the wait prints no sound and the key returns to
		// key_off.
		Input.mousePosition = new Vector3(690, 1500);
		Application.Frame();
		Input.mouseButtonHeld = false;
		Assert.DoesNotContain("sound:", Run("wait 0.1"));
		Assert.Equal("key_off", Object.FindObjectsOfType<DTitleKey>()[4].GetComponent<RawImage>().texture.name);
	}

	[Fact]
	public void SongListOpensAndBackReturns()
	{
		Run("tap 90 800");
		Assert.True(GameObject.Find("SongLoaders").activeSelf);
		// Tapping at 90 800 swaps the main menu for the song list, and tapping at 690 800 swaps
		// them back.
		Assert.Null(GameObject.Find("MainMenu"));
		Run("tap 690 800");
		Assert.True(GameObject.Find("MainMenu").activeSelf);
		Assert.Null(GameObject.Find("SongLoaders"));
	}

	[Fact]
	public void SongKeyFillsTheContainerAndLoadsTheGame()
	{
		DSong container = Find<DSong>("SongContainer");
		Run("tap 90 800", "tap 240 800", "wait 0.1");
		Assert.Equal("DScene", Application.loadedLevelName);
		// The container made on the title is the same object after the load.
		Assert.Same(container, Find<DSong>("SongContainer"));
		Assert.Equal(new[] { "E", "E", "F", "G" }, container.song.Take(4));
		Assert.Equal("E", Find<Text>("Note").text);
	}

	[Fact]
	public void SceneKeysLoadTheirScenes()
	{
		Run("tap 240 800");
		Assert.Equal("DNotes", Application.loadedLevelName);
		// Escape returns to the title before the next scene key is tapped.
		Run("key escape", "tap 390 800");
		Assert.Equal("DMidi", Application.loadedLevelName);
		Run("key escape", "tap 540 800");
		Assert.Equal("Piano", Application.loadedLevelName);
	}

	[Fact]
	public void EscapeLeavesTheGameForTheTitleAndQuitsTheTitle()
	{
		Run("tap 90 800", "tap 90 800", "wait 0.1");
		// Escape held for some frames leaves the game, and the title it loads stays
		Input.keysHeld.Add(KeyCode.Escape);
		Run("wait 0.1");
		// Holding escape over several frames must load just one title; the single tagged container
		// with its empty song shows this.
		Input.keysHeld.Clear();
		Run("wait 0.1");
		Assert.False(Application.hasQuit);
		Assert.Equal("DTitle", Application.loadedLevelName);
		Assert.Single(GameObject.FindGameObjectsWithTag("Song Container"));
		Assert.Empty(Find<DSong>("SongContainer").song);
		// On the title itself, escape quits instead.
		Run("key escape");
		Assert.True(Application.hasQuit);
	}

	// A banner on the title; the interstitial is fetched only after adTimer seconds away
	// from it, and the title shows it and starts counting again
	[Fact]
	public void AdsFollowTheTimer()
	{
		Assert.Contains("ad: banner at bottom", Run("wait 0.1"));
		Find<DBackHandler>("BackButton").adTimer = 1;
		// Visits shorter than adTimer fetch no interstitial.
		Assert.DoesNotContain("ad: interstitial", Run("tap 240 800", "key escape", "wait 0.1"));
		string output = Run("tap 240 800", "wait 1", "key escape", "wait 0.1");
		Assert.Contains("ad: interstitial fetched", output);
		Assert.Contains("ad: interstitial shown", output);
		// Showing the ad restarts the count, so the next short visit fetches none.
		Assert.DoesNotContain("ad: interstitial", Run("tap 240 800", "key escape", "wait 0.1"));
	}
}
