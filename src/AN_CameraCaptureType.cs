/// <summary>
/// Thumbnail is 0, so it is the default for an unset value.
/// </summary>
public enum AN_CameraCaptureType {
	
	/// <summary>
	/// Small camera capture image
	/// </summary>
	Thumbnail = 0,
	
	/// <summary>
	/// Full size photo.
	/// </summary>
	FullSizePhoto = 1,
}
