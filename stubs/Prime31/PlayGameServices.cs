// Stand-in for the Prime31 Google Play Games plugin's sign-in and leaderboards (not the plugin's
// code): sign-in completes on the frame loop 50 frames (about 1 s) after authenticate(); scores
// are kept in memory (best per board) and the leaderboard screens print the board to stdout.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using P31RestKit;

public enum GPGLeaderboardTimeScope { AllTime }

public static class GPGManager
{
	public static event Action<string, string> submitScoreFailedEvent;
	public static event Action<string, Dictionary<string, object>> submitScoreSucceededEvent;

	internal static void ScoreFailed(string id, string error) { RoomLink.Raise(() => submitScoreFailedEvent?.Invoke(id, error)); }
	internal static void ScoreSubmitted(string id, Dictionary<string, object> report) { RoomLink.Raise(() => submitScoreSucceededEvent?.Invoke(id, report)); }
}

public static class PlayGameServices
{
	const int SignInFrames = 50;
	internal static bool debugLog;
	static bool signedIn;
	static int signingIn;
	static Dictionary<string, long> best = new Dictionary<string, long>();

	static PlayGameServices() { RoomLink.Hook(); }

	public static void enableDebugLog(bool on) { debugLog = on; }
	public static bool isSignedIn() { return signedIn; }
	public static void authenticate()
	{
		if (signedIn || signingIn > 0) return;
		signingIn = SignInFrames;
		if (debugLog) Console.WriteLine("GPG: signing in");
	}
	public static void signOut() { signedIn = false; signingIn = 0; if (debugLog) Console.WriteLine("GPG: signed out"); }

	public static void submitScore(string leaderboardId, long score)
	{
		if (string.IsNullOrEmpty(leaderboardId)) { RoomLink.Later(() => GPGManager.ScoreFailed(leaderboardId, "no leaderboard id")); return; }
		if (!best.TryGetValue(leaderboardId, out long b) || score > b) best[leaderboardId] = score;
		Dictionary<string, object> report = new Dictionary<string, object> { { "leaderboardId", leaderboardId }, { "score", score },
			{ "best", best[leaderboardId] }, { "playerId", GPGMultiplayer.getCurrentPlayerParticipantId() } };
		RoomLink.Later(() => GPGManager.ScoreSubmitted(leaderboardId, report));
	}

	public static void showLeaderboard(string leaderboardId) { PrintBoard("leaderboard", leaderboardId); }
	/// <summary>
	/// The social and personalWindow arguments are ignored in this stub, and no scores come back to
	/// the caller: it only prints the local best. The plugin, by contrast, requests the board's
	/// scores from Play Games and reports them back asynchronously.
	/// </summary>
	public static void loadScoresForLeaderboard(string leaderboardId, GPGLeaderboardTimeScope timeScope, bool social, bool personalWindow)
	{
		PrintBoard("scores (" + timeScope + ")", leaderboardId);
	}

	static void PrintBoard(string what, string id)
	{
		string score = id != null && best.TryGetValue(id, out long b) ? b.ToString() : "no score";
		Console.WriteLine(what + " " + id + ": " + GPGMultiplayer.getCurrentPlayerParticipantId() + " " + score);
	}

	internal static void Tick()
	{
		if (signingIn > 0 && --signingIn == 0)
		{
			signedIn = true;
			if (debugLog) Console.WriteLine("GPG: signed in as " + GPGMultiplayer.getCurrentPlayerParticipantId());
		}
	}

	internal static void Clear() { signedIn = false; signingIn = 0; debugLog = false; best.Clear(); }
}

namespace Prime31
{
	public static class Utils
	{
		// Prints an object; a dictionary as its key=value pairs.
		public static void logObject(object obj)
		{
			if (obj is IDictionary d) Console.WriteLine(string.Join(", ", d.Keys.Cast<object>().Select(k => k + "=" + d[k])));
			else Console.WriteLine(obj);
		}
	}
}
