/*
 * Holds the chosen song as a list of note names and keeps it alive across scene loads. Title keys
 * call one of the SetSong methods, each of which clears and refills the list, before loading the
 * game scene. DKeyController then copies the list by finding the object named "SongContainer". The
 * list starts empty, so a song must be set before the game scene reads it.
 */
using UnityEngine;
using System.Collections.Generic;

public class DSong : MonoBehaviour
{
	[HideInInspector]
	public List<string> song = new List<string>();

	void Awake()
	{
		// Keeps this object only if exactly one object is tagged "Song Container". When a later
		// scene brings a second copy, the count is 2 and the newcomer destroys itself, so the
		// chosen list survives.
		if (GameObject.FindGameObjectsWithTag("Song Container").Length == 1)
		{
			DontDestroyOnLoad(transform.gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}

	public void SetSongJingleBells()
	{
		// Clearing first means switching songs never appends to the previous one.
		song.Clear();
		song.Add("E");
		song.Add("E");
		song.Add("E");
		song.Add("E");
		song.Add("E");
		song.Add("E");
		song.Add("E");
		song.Add("G");
		song.Add("C");
		song.Add("D");
		song.Add("E");
		song.Add("F");
		song.Add("F");
		song.Add("F");
		song.Add("F");
		song.Add("F");
		song.Add("E");
		song.Add("E");
		song.Add("E");
		song.Add("E");
		song.Add("E");
		song.Add("D");
		song.Add("D");
		song.Add("E");
		song.Add("D");
		song.Add("G");
	}

	public void SetSongOdeToJoy()
	{
		song.Clear();
		song.Add("E");
		song.Add("E");
		song.Add("F");
		song.Add("G");
		song.Add("G");
		song.Add("F");
		song.Add("E");
		song.Add("D");
		song.Add("C");
		song.Add("C");
		song.Add("D");
		song.Add("E");
		song.Add("E");
		song.Add("D");
		song.Add("D");
		song.Add("E");
		song.Add("E");
		song.Add("F");
		song.Add("G");
		song.Add("G");
		song.Add("F");
		song.Add("E");
		song.Add("D");
		song.Add("C");
		song.Add("C");
		song.Add("D");
		song.Add("E");
		song.Add("D");
		song.Add("C");
		song.Add("C");
		song.Add("D");
		song.Add("D");
		song.Add("E");
		song.Add("C");
		song.Add("D");
		song.Add("E");
		song.Add("F");
		song.Add("E");
		song.Add("C");
		song.Add("D");
		song.Add("E");
		song.Add("F");
		song.Add("E");
		song.Add("D");
		song.Add("C");
		song.Add("D");
		song.Add("G");
	}

	public void SetSongMerryXmas()
	{
		// Lowercase entries are matched in DKeyController.SetNextNote, where "a", "b", "c" and "d"
		// pick the same keys as their capitals and are shown in capitals.
		song.Clear();
		song.Add("D");
		song.Add("G");
		song.Add("G");
		song.Add("a");
		song.Add("G");
		song.Add("F#");
		song.Add("E");
		song.Add("C");
		song.Add("E");
		song.Add("a");
		song.Add("a");
		song.Add("b");
		song.Add("a");
		song.Add("G");
		song.Add("F#");
		song.Add("D");
		song.Add("F#");
		song.Add("b");
		song.Add("b");
		song.Add("c");
		song.Add("b");
		song.Add("a");
		song.Add("G");
		song.Add("E");
		song.Add("D");
		song.Add("D");
		song.Add("E");
		song.Add("a");
		song.Add("F#");
		song.Add("G");
		song.Add("D");
		song.Add("G");
		song.Add("G");
		song.Add("G");
		song.Add("F#");
		song.Add("F#");
		song.Add("G");
		song.Add("F#");
		song.Add("E");
		song.Add("D");
		song.Add("a");
		song.Add("b");
		song.Add("a");
		song.Add("a");
		song.Add("G");
		song.Add("G");
		song.Add("d");
		song.Add("D");
		song.Add("D");
		song.Add("D");
		song.Add("E");
		song.Add("a");
		song.Add("F#");
		song.Add("G");
	}

	public void SetSongWenceslas()
	{
		// Uses the same mix of capital and lowercase names as SetSongMerryXmas, and the game
		// replays it from the first note because the controller wraps its indices.
		song.Clear();
		song.Add("G");
		song.Add("G");
		song.Add("G");
		song.Add("a");
		song.Add("G");
		song.Add("G");
		song.Add("D");
		song.Add("E");
		song.Add("D");
		song.Add("E");
		song.Add("F#");
		song.Add("G");
		song.Add("G");
		song.Add("G");
		song.Add("G");
		song.Add("G");
		song.Add("a");
		song.Add("G");
		song.Add("G");
		song.Add("D");
		song.Add("E");
		song.Add("D");
		song.Add("E");
		song.Add("F#");
		song.Add("G");
		song.Add("G");
		song.Add("d");
		song.Add("c");
		song.Add("b");
		song.Add("a");
		song.Add("b");
		song.Add("a");
		song.Add("G");
		song.Add("E");
		song.Add("D");
		song.Add("E");
		song.Add("F#");
		song.Add("G");
		song.Add("G");
		song.Add("D");
		song.Add("D");
		song.Add("E");
		song.Add("F#");
		song.Add("G");
		song.Add("G");
		song.Add("a");
		song.Add("d");
		song.Add("c");
		song.Add("b");
		song.Add("a");
		song.Add("G");
		song.Add("c");
		song.Add("G");
	}
}
