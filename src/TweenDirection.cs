/// <summary>
/// The screen edge a TweenItem slides off by.
/// </summary>
public enum TweenDirection {
	Left,
	Right,
	Up,
	Down
}
