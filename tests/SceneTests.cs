/*
 * Drives three scenes reached from the title: falling notes, MIDI keys and recording pads. The
 * tests check positions and sprite names, and they check the sound, midi and log lines the host
 * prints.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class SceneTests : HostTest
{
	[Fact]
	public void NotesFallInTheirColumnAndSoundWhenTapped()
	{
		// After 1.6 seconds a note has appeared and started to fall.
		Run("tap 240 800", "wait 1.6");
		Transform note = GameObject.Find("Note").transform;
		Assert.Equal(720, note.position.x);
		Assert.True(note.position.y < 1920);
		// Tapping the note sounds it and removes it.
		Assert.Contains("sound: NotePlayer note pitch 1.260", Tap(note));
		Assert.Null(GameObject.Find("Note"));
		Run("tap 100 1850");
		Assert.Equal("DTitle", Application.loadedLevelName);
	}

	[Fact]
	public void MidiKeysSendNoteOnAndNoteOff()
	{
		Run("tap 390 800", "wait 0.1");
		Assert.Contains("midi: 91 60 127", Run("touch 67 800 began"));
		// After a quarter second, the held key's note 60 gets its note-off.
		Assert.Contains("midi: 81 60 0", Run("wait 0.25"));
		// Sliding onto the next key ends note 60 and starts note 61.
		string slide = Run("touch 202 800 moved");
		Assert.Contains("midi: 81 60 0", slide);
		Assert.Contains("midi: 91 61 127", slide);
		Assert.Contains("midi: 81 61 0", Run("touch 202 800 ended"));
	}

	// Also checks the tap that ends a recording and playback looping to its start
	[Fact]
	public void PadsRecordAndPlayBackInALoop()
	{
		Run("tap 540 800", "wait 0.1");
		UISprite record = GameObject.Find("RecordButton").GetComponentInChildren<UISprite>();
		// The tap at 300 400 toggles recording, and while recording runs the play button is
		// absent.
		Run("tap 300 400");
		Assert.Equal("record_button_lit", record.spriteName);
		Assert.Null(GameObject.Find("PlayButton"));
		Assert.Contains("sound: Pad 1 pad1", Run("touch 180 1400 began", "wait 0.1"));
		Assert.True(GameObject.Find("Face").transform.position.y < 1400);
		Run("wait 0.2", "touch 540 1400 began", "wait 0.1");
		Assert.Contains("end finish", Run("tap 300 400"));
		Assert.Equal("record_button", record.spriteName);
		// Once recording stops, touching a pad adds no event.
		Assert.DoesNotContain("Add Event", Run("touch 900 1400 began"));

		Run("tap 780 400");
		Assert.Equal("play_button_lit", GameObject.Find("PlayButton").GetComponentInChildren<UISprite>().spriteName);
		string played = Run("wait 1.3");
		// Two or more Pad 1 plays within 1.3 seconds show the recording looping back to its start.
		Assert.True(Regex.Matches(played, "Pad 1 play").Count >= 2);
		Assert.Contains("sound: Pad 2 pad2", played);
		Assert.Contains("Stop play", Run("tap 780 400"));
		Assert.Equal("play_button", GameObject.Find("PlayButton").GetComponentInChildren<UISprite>().spriteName);
		Assert.Equal(new Vector2(302, 398), (Vector2)GameObject.Find("RecordButton").transform.position);
	}
}
