/*
 * Fades a Text in while fadeIn is set and back out afterwards. Alpha rises by speed per second to
 * 1, a coroutine waits 0.3 seconds and clears fadeIn, and alpha then falls to 0. setCheck stops a
 * second coroutine from starting in the meantime.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DTextFade : MonoBehaviour
{
	public bool fadeIn;
	public float speed;

	Text text;
	Color colour;
	float a;
	bool setCheck;

	void Start ()
	{
		text = GetComponent<Text>();

		colour = text.color;
		colour.a = a;
		text.color = colour;
	}

	void Update ()
	{
		if (fadeIn)
		{
			if (a < 1)
			{
				a += Time.deltaTime * speed;
				colour.a = a;
				text.color = colour;
			}
			else if (!setCheck)
			{
				StartCoroutine("SetOut");
				setCheck = true;
			}
		}
		else if (a > 0)
		{
			a -= Time.deltaTime * speed;
			colour.a = a;
			text.color = colour;
		}
	}

	IEnumerator SetOut()
	{
		yield return new WaitForSeconds(0.3f);
		fadeIn = false;
		setCheck = false;
	}
}
