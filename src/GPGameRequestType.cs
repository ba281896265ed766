/// <summary>
/// Kinds of game request, numbered from 1 rather than 0.
/// </summary>
public enum GPGameRequestType {
	TYPE_GIFT = 1,
	TYPE_WISH = 2
}
