	/// <summary>
	/// Screens or phases the game can be in, from menu to death.
	/// </summary>
	public enum ActiveScreen {
		Menu,
		Tutorial,
		Game,
		Pause,
		Death
	}
