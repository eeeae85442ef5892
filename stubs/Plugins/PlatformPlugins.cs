// Stand-in for the platform plugins (Game Center sign-in, leaderboard, ad visibility): sign-in succeeds
// at once and submitted scores go to the game's own local ranking.
using UnityEngine;
using SyreVik.Framework.Ranking;

namespace SyreVik.Plugins
{
	public static class PlatformPlugins
	{
		public static bool IsAdVisible;

		public static void SignInGameCenter()
		{
			Debug.Log("Game Center: signed in");
		}

		public static void SetAdVisible(bool visible)
		{
			IsAdVisible = visible;
		}

		public static void SubmitScore(int gameType, int gameId, int score)
		{
			new LocalRankingManager().SubmitScore(gameType, gameId, score);
		}
	}
}
