using UnityEngine;

/// <summary>
/// The game's tuning. The per-mode arrays are indexed by Game.GameMode: 0 Classic, 1 Blue, 2 Violet.
/// A mode moves at most about one segment (30 units) per timer interval, so the spline grows ahead of
/// the camera.
/// </summary>
public static class Settings {
	public static int _MaxLives = 3;

	// The first spline points, straight ahead along +z; the camera starts at the second.
	public static Vector3[] _StartingPoints = {
		new Vector3(0, 0, -30), new Vector3(0, 0, 0), new Vector3(0, 0, 30), new Vector3(0, 0, 60)
	};

	// Segments between two waves of obstacles.
	public static int _ObstacleCounter = 6;

	// Spline points kept: the starting points, the 20 that StartGame adds, and two more.
	public static int _MaxPoints = 26;

	// The t range of the spline drawn as tube.
	public static float _RenderStart = 0.0f;
	public static float _RenderEnd = 1.0f;

	public static float[] _MovementSpeeds = { 20, 25, 30 };
	// Degrees a second.
	public static float[] _RotateSpeeds = { 120, 150, 180 };
	// Seconds between new segments.
	public static float[] _TimerIntervals = { 1.0f, 0.9f, 0.8f };

	public static Color _VignetteBaseColor = new Color(0, 0, 0, 1);
	public static Color _VignetteHitColor = new Color(1, 0, 0, 1);
}
