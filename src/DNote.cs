/*
 * Moves one spawned note down the screen and plays it on request. Start puts it in one of twelve
 * columns by note name, sets its target one screen height lower and finds the DNoteFaller and
 * AudioSource on NotePlayer. Update moves the note toward that target, scaled by the faller's
 * speedModifier, and destroys it on arrival. PlayNote plays the clip and destroys the note.
 */
using UnityEngine;

public class DNote : MonoBehaviour
{
	public AudioClip clip;
	public float speed;
	public string note;
	Vector2 target;
	DNoteFaller global;

	AudioSource player;

	void Start ()
	{
		float x = 0;

		// Screen.width is an int, so division truncates before multiplying; at width 1000, "A#"
		// gets 83 * 2 = 166, and an unlisted name stays at x 0.
		if (note == "A") x = Screen.width / 12;
		else if (note == "A#") x = Screen.width / 12 * 2;
		else if (note == "B") x = Screen.width / 12 * 3;
		else if (note == "C") x = Screen.width / 12 * 4;
		else if (note == "C#") x = Screen.width / 12 * 5;
		else if (note == "D") x = Screen.width / 12 * 6;
		else if (note == "D#") x = Screen.width / 12 * 7;
		else if (note == "E") x = Screen.width / 12 * 8;
		else if (note == "F") x = Screen.width / 12 * 9;
		else if (note == "F#") x = Screen.width / 12 * 10;
		else if (note == "G") x = Screen.width / 12 * 11;
		else if (note == "G#") x = Screen.width / 12 * 12;

		transform.position = new Vector2(x, transform.position.y);

		target = new Vector2(transform.localPosition.x, transform.localPosition.y - Screen.height);

		global = GameObject.Find("NotePlayer").GetComponent<DNoteFaller>();
		player = GameObject.Find("NotePlayer").GetComponent<AudioSource>();
	}
	
	void Update ()
	{
		if (transform.localPosition.y > target.y)
		{
			float step = speed * global.speedModifier * Time.deltaTime;
			transform.localPosition = Vector3.MoveTowards(transform.localPosition, target, step);

			// Slows by 30 units per second until speed falls to 50 times speedModifier.
			if (speed > 50 * global.speedModifier) speed -= Time.deltaTime * 30;
		}
		else
		{
			Debug.Log("Fail");
			Destroy(gameObject);
		}
	}

	public void PlayNote()
	{
		player.PlayOneShot(clip);

		// Pitch is set in semitone steps from C, so "E", four steps up, gives about 1.26.
		if (note == "A") player.pitch = Mathf.Pow(1.05946f, -3f);
		else if (note == "A#") player.pitch = Mathf.Pow(1.05946f, -2f);
		else if (note == "B") player.pitch = Mathf.Pow(1.05946f, -1f);
		else if (note == "C") player.pitch = Mathf.Pow(1.05946f, 0f);
		else if (note == "C#") player.pitch = Mathf.Pow(1.05946f, 1f);
		else if (note == "D") player.pitch = Mathf.Pow(1.05946f, 2f);
		else if (note == "D#") player.pitch = Mathf.Pow(1.05946f, 3f);
		else if (note == "E") player.pitch = Mathf.Pow(1.05946f, 4f);
		else if (note == "F") player.pitch = Mathf.Pow(1.05946f, 5f);
		else if (note == "F#") player.pitch = Mathf.Pow(1.05946f, 6f);
		else if (note == "G") player.pitch = Mathf.Pow(1.05946f, 7f);
		else if (note == "G#") player.pitch = Mathf.Pow(1.05946f, 8f);

		Destroy(gameObject);
	}
}
