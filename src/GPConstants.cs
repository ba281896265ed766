using UnityEngine;

public enum GPBoardTimeSpan {
    ALL_TIME = 2,
    WEEK = 1,
    TODAY = 0

}

public enum GPCollectionType {
	GLOBAL = 0,
	FRIENDS = 1
}



#if (UNITY_ANDROID || UNITY_IPHONE) && !(UNITY_3_5 || UNITY_4_0 || UNITY_4_1 || UNITY_4_2 || UNITY_4_3 || UNITY_4_0_1 || UNITY_3_5_7)

public enum GPAchievementType {
	/// <summary>
	/// Standard achievement (not an incremental one).
	/// </summary>
	TYPE_STANDARD = 0,

	/// <summary>
	/// Incremental achievement.
	/// </summary>
	TYPE_INCREMENTAL = 1

}



public enum GPAchievementState {
	
	/// <summary>
	///  Unlocked state of the achievement (the user completed it).
	/// </summary>
	STATE_UNLOCKED = 0,

	/// <summary>
	/// Revealed state of the achievement
	/// </summary>
	STATE_REVEALED = 1,
	
	/// <summary>
	///  Hidden state of the achievement. The UI doesn't show this achievement to users, but it appears if Achievements.load is called to refresh achievement metadata.
	/// </summary>
	STATE_HIDDEN = 2
}
#endif
