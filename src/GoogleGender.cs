 	/// <summary>
 	/// Gender values for a Google profile, with 0 for unknown.
 	/// </summary>
 	public enum GoogleGender {
		Unknown = 0,
		Male = 1,
		Female = 2,
	}
