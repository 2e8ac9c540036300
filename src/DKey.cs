using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DKey : MonoBehaviour, IPointerDownHandler {

	bool isHighlighted_;
	public AudioClip clip;
	public string note;
	public GameObject explode;

	public List<System.Action<PointerEventData>> OnMouseDownListeners = new List<System.Action<PointerEventData>>();


	public bool isHighlighted {
		get { return isHighlighted_; }
		set {
			isHighlighted_ = value;
			if(isHighlighted_ == false)
			{
				Color hide = new Color(0,0,0,0);
				img.color = hide;
				letter.gameObject.SetActive(false);
			}
			else 
			{
				img.color = Color.white;
				letter.gameObject.SetActive(true);
				letter.text = note;
			}
		}
	}
	
	RawImage img;
	AudioSource player;
	DKeyController main;
	float rotSpeed;
	Text letter;

	void Awake()
	{
		player = GameObject.Find("NotePlayer").GetComponent<AudioSource>();
		main = GameObject.Find("NotePlayer").GetComponent<DKeyController>();
		img = GetComponent<RawImage>();

		if (transform.childCount > 0)
		{
			letter = transform.GetChild(0).GetComponent<Text>();
		}
		Randomise();
	}

	void Update()
	{
		transform.Rotate(new Vector3(0,0,rotSpeed * Time.deltaTime));
		if(letter != null) 
		{
			letter.transform.rotation = Quaternion.Euler(Vector3.zero);
		}
	}

	public void Randomise()
	{       
		rotSpeed = Random.Range(-20,20);
		// Random.Range with ints excludes the upper bound, so the index stays within the list.
		int randSnow = Random.Range(0,main.snowflakeList.Count);
		img.texture = main.snowflakeList[randSnow];
	}

	public void Reset(int i)
	{
		// Stack this key 100 units above the key that was last moved to the top, then mark this
		// one as the new top.
		Vector2 startPos = new Vector2(transform.parent.localPosition.x,main.keys[main.lastToTop].localPosition.y + 100);
		transform.parent.localPosition = startPos;
		main.lastToTop = i;
	}

	public void PlayNote()
	{
		if (isHighlighted) // Only play notes if it's not blank
		{
			player.PlayOneShot(clip);

			// Each step multiplies pitch by 1.05946, one semitone, so D at +2 plays at about 1.122
			// times the clip's rate.
			if (note == "A")
			{
				player.pitch = Mathf.Pow(1.05946f,-3);
			}
			else if (note == "A#")
			{
				player.pitch = Mathf.Pow(1.05946f,-2);
			}
			else if (note == "B")
			{
				player.pitch = Mathf.Pow(1.05946f,-1);
			}
			else if (note == "C")
			{
				player.pitch = Mathf.Pow(1.05946f,0);
			}
			else if (note == "C#")
			{
				player.pitch = Mathf.Pow(1.05946f,1);
			}
			else if (note == "D")
			{
				player.pitch = Mathf.Pow(1.05946f,2);
			}
			else if (note == "D#")
			{
				player.pitch = Mathf.Pow(1.05946f,3);
			}
			else if (note == "E")
			{
				player.pitch = Mathf.Pow(1.05946f,4);
			}
			else if (note == "F")
			{
				player.pitch = Mathf.Pow(1.05946f,5);
			}
			else if (note == "F#")
			{
				player.pitch = Mathf.Pow(1.05946f,6);
			}
			else if (note == "G")
			{
				player.pitch = Mathf.Pow(1.05946f,7);
			}
			else if (note == "G#")
			{
				player.pitch = Mathf.Pow(1.05946f,8);
			}

			else if (note == "a")
			{
				player.pitch = Mathf.Pow(1.05946f, -3) * 2.1f;
			}
			else if (note == "b")
			{
				player.pitch = Mathf.Pow(1.05946f, -1) * 2.1f;
			}
			else if (note == "c")
			{
				player.pitch = Mathf.Pow(1.05946f, 0) * 2.0006812f;
			}
			else if (note == "d")
			{
				player.pitch = Mathf.Pow(1.05946f, 2) * 2.0006812f;
			}
		}

		// Instantiate an exploding flake
		Vector3 pos = Camera.main.ScreenToWorldPoint(transform.position);
		// A fixed z puts the explosion at a set depth in front of the camera.
		pos.z = 10;
		Instantiate(explode, pos, Quaternion.identity);
		// ------------------------------

		// Turn the played note into a transparent image
		isHighlighted = false; // Bool to differentiate from tapped 
		// ---------------------------------------------

		// Make points more valuable closer to the center of the screen
		int toPoints;
		// Score grows with distance from this point, so percentDist can exceed 1; with 1080 wide
		// and a distance of 540, that is 0.5 of baseScorePerFlake.
		Vector2 center = new Vector2(0, -(Screen.width/2)); // Halfway down the screen off the side
		float dist = Vector2.Distance(transform.position,center); // Distance between the flake and that point
		float percentDist = dist/Screen.width; // turn the distance between x position of screen into a percentage

		toPoints = Mathf.RoundToInt(percentDist * main.baseScorePerFlake);
		main.AddScore(toPoints);
	}

	public void OnPointerDown(PointerEventData eventData)  
	{
		// Call all OnMouseDown actions that we've got registered
		foreach (System.Action<PointerEventData> action in OnMouseDownListeners) 
		{
    		action(eventData);
		}

		// Taps still explode and notify listeners after a fail, but no longer advance the song.
		if(!main.hasFailed)
		{
			main.NextNote(this);
		}
	}



	// Adds an action to our list of OnMouseDown listeners that will be sent PointerEventData
	public void AddOnMouseDownListener(System.Action<PointerEventData> action)
	{
        OnMouseDownListeners.Add(action);
    }
}
