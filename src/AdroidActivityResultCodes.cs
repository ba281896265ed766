/// <summary>
/// RESULT_OK is -1, not 0; 0 means cancelled, so test for success by name.
/// </summary>
public enum AdroidActivityResultCodes {
	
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
	RESULT_FIRST_USER = 1
}
