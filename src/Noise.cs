/// <summary>
/// Smooth 2-D value noise in [0,1]: a hashed value at each whole-number point, blended between them
/// with smoothstep. The same input always gives the same value.
/// </summary>
public static class Noise {
	public static float GetNoise(double x, double y) {
		double fx = System.Math.Floor(x), fy = System.Math.Floor(y);
		int ix = (int)fx, iy = (int)fy;
		double u = Smooth(x - fx), v = Smooth(y - fy);
		double bottom = Lerp(Lattice(ix, iy), Lattice(ix + 1, iy), u);
		double top = Lerp(Lattice(ix, iy + 1), Lattice(ix + 1, iy + 1), u);
		return (float)Lerp(bottom, top, v);
	}

	static double Smooth(double t) {
		return t * t * (3 - 2 * t);
	}

	static double Lerp(double a, double b, double t) {
		return a + (b - a) * t;
	}

	static double Lattice(int x, int y) {
		unchecked {
			uint h = (uint)(x * 374761393 + y * 668265263);
			h = (h ^ (h >> 13)) * 1274126177;
			return (h ^ (h >> 16)) / (double)uint.MaxValue;
		}
	}
}
