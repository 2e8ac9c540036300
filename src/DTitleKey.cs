/*
 * Makes a title-menu key that acts on press and release. OnPointerDown runs the registered
 * listeners, then lights the key if DTitleMouseHandler reports it as the key under the mouse. On
 * release over the same key, Update plays the camera's AudioSource at this key's pitch. It then,
 * by its flags, opens the song list, fills DSong and loads "DScene", returns to the main menu or
 * loads sceneToLoad. Moving off the key before release cancels it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using System;

public class DTitleKey : MonoBehaviour, IPointerDownHandler
{
	public bool songLoader;
	public bool songSetup;
	public bool idleKey;
	public bool backFromSnowflakeSongs;

	public string sceneToLoad;
	public string songToLoad;
	public string note;
	
	public GameObject mainMenu, songLoaders;
	public Texture onTex, offTex;

	/// <summary>
	/// selected records a press on this key; on_ holds the lit state behind the on property.
	/// </summary>
	bool selected, on_;
	DTitleMouseHandler main;
	UnityEngine.UI.RawImage img;
	AudioSource audio;

	bool on
	{
		get { return on_; }
		// A pressed key shows onTex, a released key shows offTex.
		set
		{
			on_ = value;
			if (!on_)
			{
				img.texture = offTex;
			}
			else
			{
				img.texture = onTex;
			}
		}
	}
	
	void Start()
	{
		img = GetComponent<UnityEngine.UI.RawImage>();
		main = Camera.main.GetComponent<DTitleMouseHandler>();

		audio = Camera.main.gameObject.GetComponent<AudioSource>();
	}

	void Update()
	{
		if (selected)
		{
			if (main.selectedKey == this)
			{
				if (on && Input.GetMouseButtonUp(0))
				{
					on = false;
					audio.Play();

					audio.pitch = audioPitch();

					// The flags are checked in this order, so when several are set only the first
					// applies; an idle key with no other flag only sounds.
					if (songLoader)
					{
						songLoaders.SetActive(true);
						mainMenu.SetActive(false);
					}
					else if (songSetup)
					{
						// An unmatched songToLoad still loads "DScene" with whatever list DSong
						// already holds.
						if (songToLoad == "JingleBells")
						{
							main.songLoader.SetSongJingleBells();
						}
						else if (songToLoad == "OdeToJoy")
						{
							main.songLoader.SetSongOdeToJoy();

						}
						else if (songToLoad == "MerryXmas")
						{
							main.songLoader.SetSongMerryXmas();
						}
						else if (songToLoad == "Wenceslas")
						{
							main.songLoader.SetSongWenceslas();
						}

						Application.LoadLevel("DScene");
					}
					else if (backFromSnowflakeSongs)
					{
						songLoaders.SetActive(false);
						mainMenu.SetActive(true);
					}
					else if (!idleKey) Application.LoadLevel(sceneToLoad);
				}
			}
			else
			{
				// The mouse left the key while it was pressed, so the key is released without
				// acting.
				selected = false;
				on = false;
			}
		}
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		// Listeners run on every press, even when the key does not light.
		foreach (Action<PointerEventData> action in OnMouseDownListeners) action(eventData);

		if (main.selectedKey == this)
		{
			on = true;
			selected = true;
		}
	}

	public List<Action<PointerEventData>> OnMouseDownListeners = new List<Action<PointerEventData>>();
	public void AddOnMouseDownListener(Action<PointerEventData> action)
	{
		OnMouseDownListeners.Add(action);
	}

	/// <summary>
	/// Each semitone multiplies pitch by about 1.05946; A is 3 steps down, near 0.84, C is step 0
	/// and G is 7 steps up, near 1.50. Unknown notes keep pitch 1.
	/// </summary>
	float audioPitch()
	{
		if (note == "A")
		{
			return Mathf.Pow(1.05946f, -3f);
		}
		else if (note == "A#")
		{
			return Mathf.Pow(1.05946f, -2f);
		}
		else if (note == "B")
		{
			return Mathf.Pow(1.05946f, -1f);
		}
		else if (note == "C")
		{
			return Mathf.Pow(1.05946f, 0f);
		}
		else if (note == "C#")
		{
			return Mathf.Pow(1.05946f, 1f);
		}
		else if (note == "D")
		{
			return Mathf.Pow(1.05946f, 2f);
		}
		else if (note == "D#")
		{
			return Mathf.Pow(1.05946f, 3f);
		}
		else if (note == "E")
		{
			return Mathf.Pow(1.05946f, 4f);
		}
		else if (note == "F")
		{
			return Mathf.Pow(1.05946f, 5f);
		}
		else if (note == "F#")
		{
			return Mathf.Pow(1.05946f, 6f);
		}
		else if (note == "G")
		{
			return Mathf.Pow(1.05946f, 7f);
		}
		else if (note == "G#")
		{
			return Mathf.Pow(1.05946f, 8f);
		}

		return 1;
	}
}
