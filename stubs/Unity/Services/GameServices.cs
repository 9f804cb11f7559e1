// Stand-in for Gley's Easy Achievements and Leaderboards GameServices (not available): signs the local player in through Social and keeps submitted scores in memory.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameServices
{
	/// one submitted score; the leaderboard is the name of the game's LeaderboardNames value
	public class Score
	{
		public string leaderboard;
		public string player;
		public long value;
	}

	static GameServices s_instance;
	public static GameServices Instance => s_instance ??= new GameServices();

	readonly List<Score> _scores = new List<Score>();
	internal static void Reset() => s_instance = null;

	/// answered a frame later, as the service answers
	public void LogIn(Action<bool> loginResult) => EngineLoop.NextFrame(() => Social.localUser.Authenticate(success => loginResult?.Invoke(success)));

	/// the game's LeaderboardNames enum lives in the game's own code, so any enum value names the board
	public void SubmitScore(long score, Enum leaderboardName, Action<bool> submitComplete = null)
	{
		bool ok = Social.localUser.authenticated;
		if (ok) _scores.Add(new Score { leaderboard = leaderboardName.ToString(), player = Social.localUser.userName, value = score });
		Debug.Log("[leaderboard] submit " + leaderboardName + " " + score + (ok ? "" : " refused: not logged in"));
		submitComplete?.Invoke(ok);
	}

	public void ShowLeaderboadsUI()
	{
		Console.Out.WriteLine("[leaderboard] " + _scores.Count + " score(s)");
		var sorted = new List<Score>(_scores);
		sorted.Sort((a, b) => a.leaderboard == b.leaderboard ? b.value.CompareTo(a.value) : string.CompareOrdinal(a.leaderboard, b.leaderboard));
		foreach (var s in sorted) Console.Out.WriteLine("[leaderboard] " + s.leaderboard + " " + s.player + " " + s.value);
	}
}
