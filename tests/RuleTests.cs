// The rules that the rounds rest on: coin payouts, mission counting and the ad rotation.
using UnityEngine;
using Xunit;

public class RuleTests
{
	[Fact]
	public void SurvivingPaysOneMoreCoinEachTenSecondsUpToFive ()
	{
		// Quiet keeps enemies away, so the round lasts as long as frames run: 9.8 seconds must pay
		// nothing, and 10.1 seconds must pay the first coin and show one CoinGained effect.
		Play.Quiet (1);
		Play.Seconds (9.8f);
		Assert.Equal (0, PlayerPrefs.GetInt ("coins"));
		Play.Seconds (0.3f);
		Assert.Equal (1, PlayerPrefs.GetInt ("coins"));
		Assert.Equal (1, Play.Count ("CoinGained(Clone)"));
		// By 70.1 seconds, seven ten-second marks have passed, paying 1, 2, 3, 4 and then the cap
		// of 5 twice, 25 coins in all.
		Play.Seconds (60);
		Assert.Equal (1 + 2 + 3 + 4 + 5 + 5 + 5, PlayerPrefs.GetInt ("coins"));

		Play.Quiet (2);
		PlayerPrefs.SetInt ("coins", 4);
		Play.Seconds (20.1f);
		Assert.Equal (4 + 1 + 2, PlayerPrefs.GetInt ("coins"));
	}

	[Fact]
	public void RampagePaysOneMoreCoinEachTwentyKillsUpToFive ()
	{
		Play.Quiet (3);
		HighscoreM3 score = Play.Player.GetComponent<HighscoreM3> ();
		// Nineteen kills pay nothing, while 140 kills reach seven twenty-kill marks, the same 25
		// coins as surviving.
		for (int i = 0; i < 19; i++)
			score.raiseEnemysKilled ();
		Assert.Equal (0, PlayerPrefs.GetInt ("coins"));
		for (int i = 19; i < 140; i++)
			score.raiseEnemysKilled ();
		Assert.Equal (1 + 2 + 3 + 4 + 5 + 5 + 5, PlayerPrefs.GetInt ("coins"));
	}

	[Fact]
	public void NormalMissionsCountOnlyTheRoundsThatMeetTheirGoal ()
	{
		// Each tuple is the mission, the seconds survived before an enemy lands on the player, and
		// the saved progress; mission 2 banks the seconds themselves, the others 1 or 0.
		foreach ((int mission, float seconds, float progress) in new[] { (1, 9.5f, 0f), (1, 10.5f, 1f), (2, 12.3f, 12.3f), (9, 1.2f, 1f), (9, 2f, 0f), (6, 10.5f, 1f), (4, 5f, 0f) }) {
			Play.Quiet (1);
			PlayerPrefs.SetInt ("currentMission", mission);
			Play.Seconds (seconds);
			Play.Catch ();
			Assert.Equal (progress, PlayerPrefs.GetFloat ("missionProgress"));
		}
	}

	[Fact]
	public void EachRoundTakesTheAdSlotOfItsCounter ()
	{
		// Each counter is the saved value before the round, which raises it by one and prints its
		// slot's ad, or no line containing " shown" where the ad is null.
		foreach ((int counter, string ad) in new[] { (11, "AdBuddiz: ad shown"), (1, null), (13, "Chartboost: interstitial shown"), (14, "Chartboost: interstitial shown"),
			(15, "Unity Ads: ad shown"), (19, "AdColony: video shown"), (9, "Unity Ads: ad shown"), (49, null), (20, null), (18, null) }) {
			Play.Quiet (1);
			PlayerPrefs.SetInt ("gameCounter", counter);
			string output = Play.Output (() => {
				Play.Seconds (1);
				Play.Catch ();
			});
			Assert.Equal (counter + 1, PlayerPrefs.GetInt ("gameCounter"));
			if (ad == null)
				Assert.DoesNotContain (" shown", output);
			else
				Assert.Contains (ad, output);
		}
	}
}
