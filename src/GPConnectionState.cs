/// <summary>
/// The states are ordered, but leaderboad treats only STATE_CONNECTED (3) as ready.
/// </summary>
public enum GPConnectionState {
		
	/// <summary>
	/// No configuration was found for this app. Check GooglePlayAPI inspector settings.
	/// </summary>
	STATE_UNCONFIGURED = 0,
		
		
	/// <summary>
	/// We are disconnected from the Play Games service.
	/// </summary>
	STATE_DISCONNECTED = 1,
		
	/// <summary>
	/// We are currently trying to connect to the Play Games service.
	/// </summary>
	STATE_CONNECTING = 2,
		
		
	/// <summary>
	/// We are connected to the Play Games service.
	/// </summary>
	STATE_CONNECTED = 3
}
