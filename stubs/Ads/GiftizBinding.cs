// Stand-in for the Giftiz reward SDK: a completed mission is printed.
using UnityEngine;

public static class GiftizBinding
{
	public static void missionComplete ()
	{
		Debug.Log ("Giftiz: mission complete");
	}
}
