/// <summary>
/// Ordered by severity, from VERBOSE at 0 to ERROR at 3.
/// </summary>
public enum GPLogLevel {
	
	/// <summary>
	/// Displays all logs.
	/// </summary>
	VERBOSE = 0,
	
	/// <summary>
	/// Displays all info logs.
	/// </summary>
	INFO = 1,
	
	/// <summary>
	/// Displays all warning logs.
	/// </summary>
	WARNING = 2,
	
	/// <summary>
	/// Displays all error logs.
	/// </summary>
	ERROR = 3
}



/// <summary>
/// The codes -1 to 1 match AdroidActivityResultCodes, and the default 0 is RESULT_CANCELED.
/// Game-service codes run from 10001 to 10008 without gaps, so any value from 2 to 10000 matches no
/// member.
/// </summary>
public enum GP_GamesActivityResultCodes {
	
	/// <summary>
	///  -1, Standard activity result: operation succeeded
	/// </summary>
	RESULT_OK = -1,
	
	/// <summary>
	///  0, Standard activity result: operation canceled.
	/// </summary>
	RESULT_CANCELED =  0,
	
	/// <summary>
	/// 1, Start of user-defined activity results.
	/// </summary>
	RESULT_FIRST_USER =  1,
	
	/// <summary>
	/// 10001, The user needs to reauthenticate, following which the game should retry its prior operation.
	/// </summary>
	RESULT_RECONNECT_REQUIRED =  10001,
	
	
	/// <summary>
	/// 10002, There was a problem signing the user into Google Play Games. This may happen if handleAlreadyResolvedSignIn() was not called or if the user could not successfully sign in at that time.
	/// </summary>
	RESULT_SIGN_IN_FAILED =  10002,
	
	/// <summary>
	/// 10003, The game is not licensed to the user, either because they have not purchased it or they obtained it illegitimately.
	/// </summary>
	RESULT_LICENSE_FAILED =  10003,
	
	
	/// <summary>
	///  10004, The app is misconfigured, has an invalid application ID, or an invalid invitation ID. This may happen when testing games.
	/// </summary>
	RESULT_APP_MISCONFIGURED =  10004,
	
	/// <summary>
	/// 10005, The game has left the room.
	/// </summary>
	RESULT_LEFT_ROOM =  10005,
	
	/// <summary>
	/// 10006, Indicates a network error.
	/// </summary>
	RESULT_NETWORK_FAILURE =  10006,
	
	/// <summary>
	/// 10007, The game was unable to send a turn or request in a turn-based multiplayer game. The game should present an option to queue the action and resend it later.
	/// </summary>
	RESULT_SEND_REQUEST_FAILED =  10007,
	/// <summary>
	/// 10008, Game unable to process created Room (e.g. it is broken/malformed).
	/// </summary>
	RESULT_INVALID_ROOM =  10008
	
}
