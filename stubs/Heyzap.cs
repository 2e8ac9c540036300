// Stand-in for the Heyzap ad SDK: no network; a fetch makes one interstitial available, showing it
// uses it up, and each call that shows or fetches prints one line.
using System;

namespace Heyzap
{
	public static class HeyzapAds
	{
		public const int FLAG_NO_OPTIONS = 0;

		public static void Start(string publisherId, int options)
		{
		}
	}

	public class HZBannerShowOptions
	{
		public const string POSITION_BOTTOM = "bottom";
		public string Position;
	}

	public static class HZBannerAd
	{
		public static void ShowWithOptions(HZBannerShowOptions showOptions)
		{
			Console.WriteLine("ad: banner at " + showOptions.Position);
		}
	}

	public static class HZInterstitialAd
	{
		static bool available;

		public static void Fetch()
		{
			available = true;
			Console.WriteLine("ad: interstitial fetched");
		}

		public static bool IsAvailable()
		{
			return available;
		}

		public static void Show()
		{
			available = false;
			Console.WriteLine("ad: interstitial shown");
		}
	}
}
