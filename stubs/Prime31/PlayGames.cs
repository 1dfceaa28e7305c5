// Stand-in for Prime31's Play Games plug-in: no Google account; one local store of leaderboards,
// written to standard output when shown.
using System;
using System.Collections.Generic;

namespace Prime31 {
	public static class GPGManager {
		public static event Action<string> authenticationSucceededEvent, authenticationFailedEvent;
		public static event Action<string, Dictionary<string, object>> submitScoreSucceededEvent;
		public static event Action<string, string> submitScoreFailedEvent;

		internal static void authenticated(bool succeeded, string text) {
			(succeeded ? authenticationSucceededEvent : authenticationFailedEvent)?.Invoke(text);
		}

		internal static void submitted(string leaderboardId, long score, bool succeeded) {
			if (succeeded) {
				submitScoreSucceededEvent?.Invoke(leaderboardId, new Dictionary<string, object> { { "score", score } });
			} else {
				submitScoreFailedEvent?.Invoke(leaderboardId, "not signed in");
			}
		}
	}

	public static class PlayGameServices {
		/// <summary>A test turns sign-in off to see it fail.</summary>
		public static bool signInWorks = true;
		static bool signedIn;
		static Dictionary<string, long> leaderboards = new Dictionary<string, long>();

		public static void authenticate() {
			// Answers at once from signInWorks; real sign-in reports later, through the events.
			signedIn = signInWorks;
			GPGManager.authenticated(signedIn, signedIn ? "local player" : "sign-in is off");
		}

		public static bool isSignedIn() {
			return signedIn;
		}

		/// <summary>Keeps the highest score of each leaderboard.</summary>
		public static void submitScore(string leaderboardId, long score, string metadata) {
			if (signedIn) {
				Console.WriteLine("score " + score + " submitted to " + leaderboardId);
				leaderboards[leaderboardId] = Math.Max(score, leaderboards.GetValueOrDefault(leaderboardId));
			}
			GPGManager.submitted(leaderboardId, score, signedIn);
		}

		public static void showLeaderboards() {
			Console.WriteLine("leaderboards shown");
			foreach (KeyValuePair<string, long> leaderboard in leaderboards) {
				Console.WriteLine("leaderboard " + leaderboard.Key + ": " + leaderboard.Value);
			}
		}
	}
}
