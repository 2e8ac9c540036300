/*
 * Slides the menu panel toward a target each frame and switches the game between running and
 * failed. StartGame moves the panel to y 500 and sets the controller going. A retry costs 500
 * saved coins and lifts every key row by one screen height. Fail stops the controller, swaps to
 * the fail menu and slides the panel back to y 160.
 */
using UnityEngine;
using UnityEngine.UI;

public class DMenu : MonoBehaviour
{
	public float speed;
	private Vector2 target;

	public DKeyController gameController;
	public GameObject openMenu, failMenu;
	public Text scoreText, coinCounter;
	public DTextFade noCoins;

	void Start ()
	{
		target = new Vector2(0, 160);
	}

	void Update()
	{
		if (target != Vector2.zero)
		{
			float step = speed * Time.deltaTime;
			transform.localPosition = Vector3.MoveTowards(transform.localPosition, target, step);
		}
	}

	public void StartGame(bool firstTime)
	{
		if (firstTime || PlayerPrefs.GetInt("Coins") >= 500)
		{
			gameController.go = true;
			gameController.hasFailed = false;
			target = new Vector2(0, 500);
			if (!firstTime)
			{
				PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") - 500);
				for (int i = 0; i < gameController.keys.Length; i++)
				{
					Vector2 temp = gameController.keys[i].position;
					temp.y += Screen.height;
					gameController.keys[i].position = temp;
				}
			}
		}
		else
		{
			noCoins.fadeIn = true;
		}
	}

	public void Fail ()
	{
		gameController.go = false;
		gameController.hasFailed = true;
		openMenu.SetActive(false);
		failMenu.SetActive(true);

		scoreText.text = "Score: " + gameController.score.ToString();
		// Shows the coin total the score would give, without saving it, so 340 coins and a score
		// of 257 show "365(+25)".
		coinCounter.text = (PlayerPrefs.GetInt("Coins") + Mathf.RoundToInt(gameController.score / 10)).ToString() + "(+" + Mathf.RoundToInt(gameController.score / 10) + ")";
		target = new Vector2(0, 160);
	}

	public void LoadScene (string scene)
	{
		Application.LoadLevel(scene);
	}
}
