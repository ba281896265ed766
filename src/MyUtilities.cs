namespace MyUtilities {
	public static class StringUtils {
		/// <summary>
		/// Minutes, seconds and hundredths, two digits each: 75.5 gives "01:15:50".
		/// </summary>
		public static string FloatToTime(float seconds) {
			int hundredths = (int)(seconds * 100);
			return string.Format("{0:00}:{1:00}:{2:00}", hundredths / 6000, hundredths / 100 % 60, hundredths % 100);
		}
	}

	public static class MathUtils {
		/// <summary>
		/// Re-maps value linearly from [fromLow, fromHigh] to [toLow, toHigh].
		/// </summary>
		public static float map(float value, float fromLow, float fromHigh, float toLow, float toHigh) {
			return toLow + (value - fromLow) * (toHigh - toLow) / (fromHigh - fromLow);
		}
	}
}
