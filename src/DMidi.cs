/*
 * Turns touches into note on and off messages for one key object. Each frame, every touch is
 * raycast through the camera named "Camera" against eventReceiverMask. A touch that starts on or
 * moves onto this object's collider calls KeyOn, one that hits another collider calls KeyOff, and
 * an ended or cancelled touch calls KeyOff.
 */
using UnityEngine;

public class DMidi : MonoBehaviour
{
	public LayerMask eventReceiverMask = -1;
	private KeyState state = KeyState.KeyOff;
	public int _note = 60;
	float _duration = 0.2f;
	Camera thisCamera;

	enum KeyState { KeyOn = 0, KeyOff = 1 }

	public int note
	{
		get
		{
			return _note;
		}
		set
		{
			_note = value;
		}
	}

	public float duration
	{
		get
		{
			return _duration;
		}
		set
		{
			_duration = value;
		}
	}

	public void KeyOn()
	{
		// Sounds only when the key is off. The coroutine sends the off message after duration but
		// leaves state at KeyOn, so the key sounds again only after KeyOff runs.
		if (state != KeyState.KeyOn)
		{
			state = KeyState.KeyOn;
			MIDISynthScript.ShortMessage(0x91, (byte)_note, 127);
			StartCoroutine(NoteOffEnumerator());
		}
	}

	public void KeyOff()
	{
		MIDISynthScript.ShortMessage(0x81, (byte)_note, 0);
		state = KeyState.KeyOff;
	}

	System.Collections.IEnumerator NoteOffEnumerator()
	{
		yield return new WaitForSeconds(_duration);
		MIDISynthScript.ShortMessage(0x81, (byte)_note, 0);
	}

	void Start ()
	{
		thisCamera = GameObject.Find("Camera").GetComponent<Camera>();
	}

	void Update()
	{

		foreach (Touch touch in Input.touches)
		{
			if (touch.phase == TouchPhase.Began)
			{
				Ray ray = thisCamera.ScreenPointToRay(new Vector3(touch.position.x, touch.position.y, 0));
				RaycastHit hit;
				if (Physics.Raycast(ray, out hit, Mathf.Infinity, eventReceiverMask))
				{
					if (hit.collider.gameObject == gameObject)
					{
						KeyOn();
					}
					else KeyOff();
				}
			}
			else if (touch.phase == TouchPhase.Moved)
			{
				Ray ray = thisCamera.ScreenPointToRay(new Vector3(touch.position.x, touch.position.y, 0));
				RaycastHit hit;
				if (Physics.Raycast(ray, out hit, Mathf.Infinity, eventReceiverMask))
				{
					if (hit.collider.gameObject == gameObject)
					{
						KeyOn();
					}
					else KeyOff();
				}
			}
			else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				KeyOff();
			}
		}
	}
}
