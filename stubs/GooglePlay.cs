// Stand-in for the Google Play Games plugin (a sign-in and game service): connect() always succeeds,
// and each request is printed instead of sent. Compiled into Game.csproj beside the plugin's enums
// that src/ holds. This is not the plugin's code.
using System;

public static class SA_Singleton<T> where T : new() {
	public static readonly T instance = new T();
}

public class GooglePlayConnectionResult {
	public bool IsSuccess;
}

public class GooglePlayResult {
	public bool isSuccess;
}

public class GooglePlayConnection {
	public static GPConnectionState state = GPConnectionState.STATE_DISCONNECTED;
	public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;

	public void connect() {
		state = GPConnectionState.STATE_CONNECTED;
		Console.WriteLine("[google play] connected");
		ActionConnectionResultReceived?.Invoke(new GooglePlayConnectionResult { IsSuccess = true });
	}
}

public class GooglePlayManager {
	public static event Action<GooglePlayResult> ActionLeaderboardsLoaded;

	public void SubmitScoreById(string leaderboardId, long score) => Console.WriteLine($"[google play] score {score} to {leaderboardId}");
	public void UnlockAchievement(string achievementId) => Console.WriteLine($"[google play] unlock {achievementId}");
	public void IncrementAchievement(string achievementId, int steps) => Console.WriteLine($"[google play] increment {achievementId} by {steps}");
	public void ShowAchievementsUI() => Console.WriteLine("[google play] achievements UI");
	public void ShowLeaderBoardsUI() => Console.WriteLine("[google play] leaderboards UI");
}
