/*
 * Runs the tapping game, in which a ring of key rows scrolls down and each tap must hit the
 * highlighted key in the row after the bottom one. Start copies the song from the SongContainer
 * object and gives each row from 1 onward one note through SetNextNote. A correct tap in NextNote
 * moves the bottom row above the top row, gives it the next note and sets go. Update then scrolls
 * every row ever faster. A wrong tap, or the bottom row sinking to the target height, calls
 * DMenu.Fail.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class DKeyController : MonoBehaviour
{
	private List<string> song = new List<string>();
	public Transform[] keys = new Transform[8];
	public List<Texture> snowflakeList = new List<Texture>();
	private Vector2 target;

	[HideInInspector]
	public int lastToTop = 7;
	/// <summary>
	/// Index of the bottom row, which Update watches for failure; NextNote expects the tap in the
	/// row after it, wrapping from the last row to 0.
	/// </summary>
	private int nextToTop;

	public Text scoreTxt;
	public Text noteTxt;

	public int baseScorePerFlake;
	public int score;
	[HideInInspector]
	public bool hasFailed;

	public DMenu menu;
	public bool go;
	public float speed;

	public int noteNumber;
	/// <summary>
	/// Index of the note shown in noteTxt, kept apart from noteNumber, which runs ahead by the rows
	/// already given notes.
	/// </summary>
	private int songProgress;

	void Start()
	{
		song.AddRange(GameObject.Find("SongContainer").GetComponent<DSong>().song);
		noteTxt.text = song[0];
		for (int i = 0; i < transform.childCount; i++)
		{
			for (int j = 0; j < keys[i].childCount; j++)
			{
				float width = Screen.width / keys[0].childCount;
			}
		}

		target = new Vector2(0, -400);
		// Row 0 is skipped, so it starts unhighlighted as the first bottom row, while rows 1, 2
		// and so on take song[0], song[1] and so on.
		for (int i = 1; i < keys.Length; i++)
		{
			SetNextNote(keys[i]);
		}

		for (int i = 0; i < keys[0].childCount; i++)
		{
			keys[0].GetChild(i).GetComponent<DKey>().isHighlighted = false;
		}
	}

	void Update()
	{
		if (go)
		{
			speed += Time.deltaTime * 5;


			// Every row moves toward the same point by the same step, and the run fails once the
			// bottom row's local y is no longer above target.y.
			if (keys[nextToTop].localPosition.y > target.y)
			{
				float step = speed * Time.deltaTime;

				target.x = keys[nextToTop].position.x;

				for (int i = 0; i < keys.Length; i++)
				{
					keys[i].position = Vector3.MoveTowards(keys[i].position, target, step);
				}
			}
			else
			{
				menu.Fail();
				go = false;
			}
		}
	}

	public void AddScore(int amount)
	{
		score += amount;
		scoreTxt.text = "(+" + amount + ") Score: " + score;
	}

	/// <summary>
	/// Int division truncates before rounding, so a score of 257 adds 25 coins to the saved total.
	/// </summary>
	public void SetScore()
	{
		PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + Mathf.RoundToInt(score / 10));
	}

	public void NextNote(DKey thisButton)
	{
		Transform parent = thisButton.transform.parent;

		// The key must be highlighted and sit in the row after nextToTop, so with nextToTop 7 that
		// is row 0; any other tap fails the run.
		if (keys[nextToTop < keys.Length - 1 ? nextToTop + 1 : 0] == parent && thisButton.isHighlighted)
		{
			// Recycles the bottom row by keeping its x and placing it 82 units above the current
			// top row.
			keys[nextToTop].localPosition = new Vector2(keys[nextToTop].localPosition.x, keys[lastToTop].localPosition.y + 82);
			lastToTop = nextToTop;

			if (nextToTop < keys.Length - 1) nextToTop++;
			else nextToTop = 0;

			noteTxt.text = song[songProgress < song.Count - 1 ? songProgress + 1 : 0];
			noteTxt.text = noteTxt.text.ToUpper();

			if (songProgress < song.Count - 1) songProgress++;
			else songProgress = 0;

			SetNextNote(keys[lastToTop]);

			go = true;

			thisButton.PlayNote();
			thisButton.Randomise();
		}
		else
		{
			menu.Fail();
		}
	}

	private void SetNextNote(Transform root)
	{
		for (int i = 0; i < root.childCount; i++)
		{
			root.GetChild(i).GetComponent<DKey>().isHighlighted = false;
		}

		// Each branch maps names to one child key by object name, and several names share a key,
		// so "A", "A#" and "a" all pick "Hex". A name with no branch leaves the row unhighlighted,
		// so any tap on it fails.
		if (song[noteNumber] == "A" || song[noteNumber] == "A#" || song[noteNumber] == "a")
		{
			for (int i = 0; i < root.childCount; i++)
			{
				if (root.GetChild(i).name == "Hex")
				{
					root.GetChild(i).GetComponent<DKey>().note = song[noteNumber];
					root.GetChild(i).GetComponent<DKey>().isHighlighted = true;
				}
			}
		}
		else if (song[noteNumber] == "B" || song[noteNumber] == "b")
		{
			for (int i = 0; i < root.childCount; i++)
			{
				if (root.GetChild(i).name == "Hex (1)")
				{
					root.GetChild(i).GetComponent<DKey>().note = song[noteNumber];
					root.GetChild(i).GetComponent<DKey>().isHighlighted = true;
				}
			}
		}
		else if (song[noteNumber] == "C#" || song[noteNumber] == "C" || song[noteNumber] == "c")
		{
			for (int i = 0; i < root.childCount; i++)
			{
				if (root.GetChild(i).name == "Hex (2)")
				{
					root.GetChild(i).GetComponent<DKey>().note = song[noteNumber];
					root.GetChild(i).GetComponent<DKey>().isHighlighted = true;
				}
			}
		}
		else if (song[noteNumber] == "D#" || song[noteNumber] == "D" || song[noteNumber] == "d")
		{
			for (int i = 0; i < root.childCount; i++)
			{
				if (root.GetChild(i).name == "Hex (3)")
				{
					root.GetChild(i).GetComponent<DKey>().note = song[noteNumber];
					root.GetChild(i).GetComponent<DKey>().isHighlighted = true;
				}
			}
		}
		else if (song[noteNumber] == "E")
		{
			for (int i = 0; i < root.childCount; i++)
			{
				if (root.GetChild(i).name == "Hex (4)")
				{
					root.GetChild(i).GetComponent<DKey>().note = song[noteNumber];
					root.GetChild(i).GetComponent<DKey>().isHighlighted = true;
				}
			}
		}
		else if (song[noteNumber] == "F" || song[noteNumber] == "F#")
		{
			for (int i = 0; i < root.childCount; i++)
			{
				if (root.GetChild(i).name == "Hex (5)")
				{
					root.GetChild(i).GetComponent<DKey>().note = song[noteNumber];
					root.GetChild(i).GetComponent<DKey>().isHighlighted = true;
				}
			}
		}
		else if (song[noteNumber] == "G" || song[noteNumber] == "G#")
		{
			for (int i = 0; i < root.childCount; i++)
			{
				if (root.GetChild(i).name == "Hex (6)")
				{
					root.GetChild(i).GetComponent<DKey>().note = song[noteNumber];
					root.GetChild(i).GetComponent<DKey>().isHighlighted = true;
				}
			}
		}
		else if (song[noteNumber] == "g")
		{
			for (int i = 0; i < root.childCount; i++)
			{
				if (root.GetChild(i).name == "Hex (-1)")
				{
					root.GetChild(i).GetComponent<DKey>().note = song[noteNumber];
					root.GetChild(i).GetComponent<DKey>().isHighlighted = true;
				}
			}
		}

		if (noteNumber < song.Count - 1) noteNumber++;
		else noteNumber = 0;
	}
}
