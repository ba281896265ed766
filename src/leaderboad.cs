/*
 * Connects to Google Play games services on Start and wraps score submission, achievement unlocks
 * and the achievements and leaderboard screens for three boards chosen by an index 0, 1 or 2.
 * Other code reaches the component through the static instance property. Every public method that
 * sends data or opens a screen, except UnlockFollowingAchievement, first checks
 * GooglePlayConnection.state and either does nothing or starts a connection when it is not
 * connected.
 */
using UnityEngine;

public class leaderboad : MonoBehaviour {
	/// <summary>
	/// Cached result of the scene search in instance; stays null until instance is first read.
	/// </summary>
	private static leaderboad _instance;
	private string leaderboardID_Classic = "YOUR_LEADERBOARD_ID_CLASSIC";
	private string leaderboardID_Blue = "YOUR_LEADERBOARD_ID_BLUE";
	private string leaderboardID_Violet = "YOUR_LEADERBOARD_ID_VIOLET";

	public static leaderboad instance {
		get {


			// Searches the scene only while the cache is null, so instance returns null when no
			// leaderboad exists; a destroyed component also compares equal to null in Unity, which
			// triggers a new search.
			if (_instance == null) {
				_instance = FindObjectOfType<leaderboad> ();
			}

			return _instance;
		}
	}

    /// <summary>
    /// Submits a time as milliseconds to the board picked by leaderboardIDnum (0 classic, 1 blue, 2
    /// violet); any other index or a missing connection submits nothing.
    /// </summary>
    public void AddScore(float seconds, int leaderboardIDnum)
    {
        if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
        {
            if (leaderboardIDnum == 0)
            {
                // The long cast truncates toward zero, so 12.3456 seconds becomes 12345 and
                // fractions of a millisecond are dropped.
                SA_Singleton<GooglePlayManager>.instance.SubmitScoreById(leaderboardID_Classic, (long)(seconds * 1000));
            }
            else if (leaderboardIDnum == 1)
            {
                SA_Singleton<GooglePlayManager>.instance.SubmitScoreById(leaderboardID_Blue, (long)(seconds * 1000));
            }
            else if (leaderboardIDnum == 2)
            {
                SA_Singleton<GooglePlayManager>.instance.SubmitScoreById(leaderboardID_Violet, (long)(seconds * 1000));
            }
        }
    }

    /// <summary>
    /// Each call unlocks one achievement and adds one step to three incremental achievements, so
    /// calling it twice adds two steps to each.
    /// </summary>
    public void IncrementDeathCounter()
    {
        if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
        {
            SA_Singleton<GooglePlayManager>.instance.UnlockAchievement("achievement_this_is_mate..");
            SA_Singleton<GooglePlayManager>.instance.IncrementAchievement("achievement_this_is_still_mate..", 1);
            SA_Singleton<GooglePlayManager>.instance.IncrementAchievement("achievement_are_you_even_trying_mate..", 1);
            SA_Singleton<GooglePlayManager>.instance.IncrementAchievement("achievement_never_gonna_give_you_up", 1);
        }
    }

    /// <summary>
    /// Unlocks the achievements of the board picked by leaderboardIDnum whose thresholds the time
    /// meets; the checks are inclusive and independent, so time 32 on board 0 unlocks the 15 and 30
    /// ones but not the 40 one.
    /// </summary>
    public void CheckTimeAchievements(float time, int leaderboardIDnum)
    {
        if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
        {
            if(leaderboardIDnum == 0)
            {
                if (time >= 15)
                {
                    SA_Singleton<GooglePlayManager>.instance.UnlockAchievement("achievement_getting_the_hang_of_it");
                }
                if (time >= 30)
                {
                    SA_Singleton<GooglePlayManager>.instance.UnlockAchievement("achievement_not_many_people_got_here");
                }
                if (time >= 40)
                {
                    SA_Singleton<GooglePlayManager>.instance.UnlockAchievement("achievement_legendary_mate");
                }
            }
            else if(leaderboardIDnum == 1)
            {
                if (time >= 10)
                {
                    SA_Singleton<GooglePlayManager>.instance.UnlockAchievement("achievement_for_the_glory");
                }
                if (time >= 15)
                {
                    SA_Singleton<GooglePlayManager>.instance.UnlockAchievement("achievement_road_to_glory");
                }
                if (time >= 20)
                {
                    SA_Singleton<GooglePlayManager>.instance.UnlockAchievement("achievement_glorious_victory");
                }
            }
            else if (leaderboardIDnum == 2)
            {
                if (time >= 5)
                {
                    SA_Singleton<GooglePlayManager>.instance.UnlockAchievement("achievement_unstoppable");
                }
                if (time >= 10)
                {
                    SA_Singleton<GooglePlayManager>.instance.UnlockAchievement("achievement_unbeatable");
                }
                if (time >= 15)
                {
                    SA_Singleton<GooglePlayManager>.instance.UnlockAchievement("achievement_possible");
                }
            }
        }
    }

    /// <summary>
    /// Passes the name straight through and does not check the connection state first.
    /// </summary>
    public void UnlockFollowingAchievement(string achievementName)
    {
        SA_Singleton<GooglePlayManager>.instance.UnlockAchievement(achievementName);
    }

    /// <summary>
    /// Subscribes before calling connect so a result raised during connect still reaches the
    /// handler.
    /// </summary>
    void Start () {
        GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
        SA_Singleton<GooglePlayConnection>.instance.connect();
    }

    private void ActionConnectionResultReceived(GooglePlayConnectionResult result)
    {
        if (result.IsSuccess)
        {
        }
    }

    private void OnLeaderBoardsLoaded(GooglePlayResult result)
    {
        GooglePlayManager.ActionLeaderboardsLoaded -= OnLeaderBoardsLoaded;
        if (result.isSuccess)
        {
        }
    }

    /// <summary>
    /// When connected, opens the achievements screen; otherwise it only starts a connection, so the
    /// screen appears only on a later call made after connecting.
    /// </summary>
    public void ShowAchievements()
    {
        if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
        {
            SA_Singleton<GooglePlayManager>.instance.ShowAchievementsUI();
        }
        else
        {
            GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
            SA_Singleton<GooglePlayConnection>.instance.connect();
        }
    }

    /// <summary>
    /// Same connect-or-show pattern as ShowAchievements, for the leaderboards screen.
    /// </summary>
    public void ShowLeaderboad()
    {
        if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
        {
            SA_Singleton<GooglePlayManager>.instance.ShowLeaderBoardsUI();
        }
        else
        {
            GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
            SA_Singleton<GooglePlayConnection>.instance.connect();
        }
    }
}
