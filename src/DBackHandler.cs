/*
 * Keeps one back-button object alive across scene loads. Escape returns to "DTitle" or quits from
 * scene 0, while time spent outside scene 0 gates when an interstitial may show.
 */
using UnityEngine;

public class DBackHandler : MonoBehaviour 
{

	public float adTimer;
	float timer;

	// Use this for initialization
	void Start() 
	{
		// A count of one means this is the first tagged object, so it persists; later copies
		// destroy themselves.
		if (GameObject.FindGameObjectsWithTag("Back Button").Length == 1) 
		{
			DontDestroyOnLoad(transform.gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}
	
	// Update is called once per frame
	void Update() 
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if (Application.loadedLevel != 0)
			{
				if (Application.loadedLevelName == "DScene")
				{
					Destroy(GameObject.Find("SongContainer"));
				}
				ShowInterstitial();
				Application.LoadLevel("DTitle");
			}

			else
			{
				Application.Quit();
			}
		}

		if(Application.loadedLevel != 0)
		{
			timer += Time.deltaTime;
		}

		else 
		{
			if(Heyzap.HZInterstitialAd.IsAvailable() && Application.loadedLevel == 0 && timer >= adTimer)
			{
				Heyzap.HZInterstitialAd.Show();
				// Resetting makes the next ad wait another full adTimer.
				timer = 0;
			}
		}
	}

	public void ShowInterstitial()
	{
		// Fetching only after adTimer has elapsed lets the scene-0 show check find an ad loaded.
		if(timer >= adTimer)
		{
			Heyzap.HZInterstitialAd.Fetch();
		}
	}
}
