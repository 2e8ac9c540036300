/*
 * Drops the next note of a looping song every 1.5 seconds. Start fills the song and finds
 * NoteParent. Each time the timer passes 1.5 seconds, Update calls DropNote with the current note
 * at speed 150, advances songProgress with wrap-around and resets the timer. Every spawned DNote
 * reads speedModifier each frame, so changing it rescales all falling notes at once.
 */
using UnityEngine;
using System.Collections.Generic;

public class DNoteFaller : MonoBehaviour
{
	public GameObject note;
	public float speedModifier;
	Transform noteParent;

	float timer;
	int songProgress;

	List<string> song = new List<string>();

	void Start ()
	{
		SetSongJingleBells();

		noteParent = GameObject.Find("NoteParent").transform;
	}
	
	void Update ()
	{
		timer += Time.deltaTime;

		// The timer is reset to 0 rather than reduced, so any time past 1.5 seconds in that frame
		// is dropped.
		if (timer > 1.5f)
		{
			DropNote(song[songProgress], 150);
			if (songProgress < song.Count - 1) songProgress++;
			else songProgress = 0;
			timer = 0;
		}
	}

	public void DropNote (string sound, float speed)
	{
		GameObject newNote = Instantiate(note);
		newNote.transform.SetParent(noteParent);
		// Spawns at x 0 on the top screen edge; DNote.Start later moves the note to its column.
		newNote.transform.position = new Vector2(0, Screen.height);

		DNote newNoteScript = newNote.GetComponent<DNote>();
		// Set straight after Instantiate and before the new note's Start runs, so Start sees the
		// name and speed.
		newNoteScript.note = sound;
		newNoteScript.speed = speed;
	}

	void SetSongJingleBells()
	{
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

	void SetSongFurElise()
	{
		song.Add("E");
		song.Add("D#");
		song.Add("E");
		song.Add("D#");
		song.Add("E");
		song.Add("B");
		song.Add("D");
		song.Add("C");
		song.Add("A");
		song.Add("C");
		song.Add("E");
		song.Add("A");
		song.Add("B");
		song.Add("E");
		song.Add("A");
		song.Add("B");
		song.Add("C");
		song.Add("E");
		song.Add("D#");
		song.Add("E");
		song.Add("D#");
		song.Add("E");
		song.Add("B");
		song.Add("D");
		song.Add("C");
		song.Add("A");
		song.Add("C");
		song.Add("E");
		song.Add("A");
		song.Add("B");
		song.Add("E");
		song.Add("C");
		song.Add("B");
		song.Add("A");
		song.Add("B");
		song.Add("C");
		song.Add("D");
		song.Add("E");
		song.Add("G");
		song.Add("F");
		song.Add("E");
		song.Add("D");
		song.Add("E");
		song.Add("E");
		song.Add("D");
		song.Add("C");
		song.Add("E");
		song.Add("D");
		song.Add("C");
		song.Add("E");
	}
}
