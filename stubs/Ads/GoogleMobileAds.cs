// Stand-in for the Google Mobile Ads SDK: Highscore and HighscoreM2 import its namespace and call
// nothing in it.
namespace GoogleMobileAds.Api
{
	internal class AdRequest
	{
	}
}
