/*
 * Tracks which title key is under the mouse, so that DTitleKey can compare itself against it. Each
 * frame, a zero-length 2D raycast at the mouse position picks a collider named "Key" and stores
 * its DTitleKey, or null if there is none. Start also finds the DSong container and shows a banner
 * ad at the bottom of the screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class DTitleMouseHandler : MonoBehaviour
{
	public UnityEngine.UI.Text display;
	public DTitleKey selectedKey;
	public DSong songLoader;

	RaycastHit2D hit;

	void Start ()
	{
		songLoader = GameObject.Find("SongContainer").GetComponent<DSong>();

		Heyzap.HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", Heyzap.HeyzapAds.FLAG_NO_OPTIONS);
		Heyzap.HZBannerShowOptions showOptions = new Heyzap.HZBannerShowOptions();
		showOptions.Position = Heyzap.HZBannerShowOptions.POSITION_BOTTOM;
		Heyzap.HZBannerAd.ShowWithOptions(showOptions);
	}

	void Update()
	{
		FindKeys();
	}

	void FindKeys()
	{
		hit = Physics2D.Raycast(Input.mousePosition, Vector2.zero);
		if (hit.collider != null && hit.collider.gameObject.name == "Key")
		{
			selectedKey = hit.collider.gameObject.GetComponent<DTitleKey>();
		}
		else
		{
			selectedKey = null;
		}
	}
}
