// Sign-in and leaderboard service stand-in for the engine's Social API: no service is reached. Once
// GooglePlayGames' Activate has run, the local user signs in when asked; each leaderboard keeps its best
// score, and showing the leaderboards prints them.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		internal static bool activated;
		static Dictionary<string, long> boards = new Dictionary<string, long> ();

		public static ILocalUser localUser { get; } = new LocalUser ();

		public static void ReportScore (long score, string board, Action<bool> callback)
		{
			Console.WriteLine ("leaderboard: " + score + " posted to " + board);
			boards [board] = Math.Max (score, boards.GetValueOrDefault (board));
			callback (true);
		}

		public static void ShowLeaderboardUI ()
		{
			Console.WriteLine ("leaderboard shown: " + string.Join (", ", boards.Select (board => board.Key + " best " + board.Value)));
		}

		class LocalUser : ILocalUser
		{
			public bool authenticated { get; private set; }

			public void Authenticate (Action<bool> callback)
			{
				authenticated = activated;
				Console.WriteLine ("sign-in: " + (authenticated ? "signed in" : "no platform"));
				callback (authenticated);
			}
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate (Action<bool> callback);
	}
}
