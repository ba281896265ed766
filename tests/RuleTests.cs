/*
 * Checks the rules the game's helpers keep: spline parameter remapping, tube mesh sizes, weighted
 * picks, counter and timer firing, off-screen tween targets, time formatting, linear mapping and
 * noise range. Points is shared by the tests, and some tests set the static Screen and Time
 * values.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The rules the jobs rest on.
public class RuleTests {
	/// <summary>
	/// Ten points 10 apart along z, with y 0 for even i and 1 for odd; i = 3 gives (0, 1, 30).
	/// </summary>
	static readonly Vector3[] Points = Enumerable.Range(0, 10).Select(i => new Vector3(i % 3, i * i % 4, 10 * i)).ToArray();

	[Fact]
	public void CatmullRomSplineRunsFromTheSecondPointToTheOneBeforeLastAndKeepsTsPlace() {
		var spline = new CatmullRomSpline(Points.Take(6).ToArray());
		// With six points, t = 0 lands on the second point and t = 1 on the fifth.
		Assert.Equal(Points[1], spline.Interp(0));
		Assert.Equal(Points[4], spline.Interp(1));
		Vector3 at = spline.Interp(0.6f);
		// The returned t keeps the same spot within 1e-3 after the point is added.
		float t = spline.AddPoint(Points[6], 0.6f);
		Assert.True(Vector3.Distance(at, spline.Interp(t)) < 1e-3f);
		t = spline.RemoveFirst(t);
		Assert.True(Vector3.Distance(at, spline.Interp(t)) < 1e-3f);
		Assert.Equal(Points.Skip(1).Take(6), spline.pts);
		Assert.False(spline.CanRemove(0.1f));
		spline.AddPoint(Points[7], t, out bool added);
		Assert.True(added);
	}

	[Fact]
	public void TubeMeshHasARingPerPointAndTwoTrianglesPerQuad() {
		var tube = new TubeMesh(Points, 2, 12);
		tube.CreateMesh(new Material());
		Mesh mesh = tube._MeshObject.GetComponent<MeshFilter>().mesh;
		// Ten rings of 13 vertices, and 9 gaps × 12 quads × 2 triangles × 3 indices = 648.
		Assert.Equal(130, mesh.vertices.Length);
		Assert.Equal(648, mesh.triangles.Length);
		// Vertex i belongs to ring i / 13 and sits at radius 2 from its point.
		Assert.All(mesh.vertices.Select((v, i) => Vector3.Distance(v, Points[i / 13])), d => Assert.Equal(2, d, 1e-3));
	}

	[Fact]
	public void WeightedRandomNeverPicksAZeroWeight() {
		var weights = new Dictionary<string, float> { { "a", 1 }, { "never", 0 }, { "c", 5 } };
		var picks = Enumerable.Range(0, 500).Select(i => RandomUtils.WeightedRandom(weights)).ToList();
		Assert.DoesNotContain("never", picks);
		Assert.Contains("a", picks);
		Assert.Contains("c", picks);
	}

	[Fact]
	public void CounterAndTimerFireAtTheTargetAndAgainOnlyAfterAReset() {
		int fired = 0;
		var counter = new SomeSpecialCounter(2, () => fired++);
		counter.IncrementMe();
		Assert.Equal(0, fired);
		counter.IncrementMe();
		counter.IncrementMe();
		// Without the reset flag, the increment past the target fires again: 2 after three calls.
		Assert.Equal(2, fired);

		fired = 0;
		var resetting = new SomeSpecialCounter(2, () => fired++, true);
		for(int i = 0; i < 5; i++) resetting.IncrementMe();
		// Resetting at 2 fires on the second and fourth of five calls.
		Assert.Equal(2, fired);

		fired = 0;
		Time.deltaTime = 0.5f;
		var timer = new SomeSpecialTimer(1, () => fired++, true);
		for(int i = 0; i < 5; i++) timer.Update(0.5f);
		// Five 0.5 steps against a target of 1 fire twice and leave 0.5.
		Assert.Equal(2, fired);
		Assert.Equal(0.5f, timer.GetCurrentTime());
	}

	[Fact]
	public void TweenItemTargetsJustPastEachScreenEdge() {
		Screen.width = 800;
		Screen.height = 480;
		var panel = (RectTransform)new GameObject("Panel", typeof(RectTransform)).transform;
		panel.position = new Vector3(400, 240, 0);
		panel.rect = new Rect(0, 0, 200, 100);
		var item = new TweenItem { transform = panel, padding = 10 };
		// Each target is half the panel size plus padding past an edge: left is -(100 + 10) =
		// -110, and up is 480 + 50 + 10 = 540.
		var expected = new Dictionary<TweenDirection, Vector3> {
			{ TweenDirection.Left, new Vector3(-110, 240, 0) }, { TweenDirection.Right, new Vector3(910, 240, 0) },
			{ TweenDirection.Up, new Vector3(400, 540, 0) }, { TweenDirection.Down, new Vector3(400, -60, 0) }
		};
		foreach(var pair in expected) {
			item.direction = pair.Key;
			Assert.Equal(pair.Value, (Vector3)item._to);
		}
	}

	[Fact]
	public void MyUtilitiesFormatTimeAndMapLinearly() {
		// 75.5 reads as minutes, seconds and hundredths: 01:15:50.
		Assert.Equal("01:15:50", MyUtilities.StringUtils.FloatToTime(75.5f));
		Assert.Equal("00:00:00", MyUtilities.StringUtils.FloatToTime(0));
		Assert.Equal(Mathf.PI, MyUtilities.MathUtils.map(180, 0, 360, 0, 2 * Mathf.PI), 5);
		Assert.Equal(150, MyUtilities.MathUtils.map(5, 0, 10, 100, 200));
	}

	[Fact]
	public void NoiseStaysWithinZeroAndOneAndRepeats() {
		var values = Enumerable.Range(0, 400).Select(i => Noise.GetNoise(i * 0.37 - 70, i * 0.11)).ToList();
		Assert.All(values, v => Assert.InRange(v, 0, 1));
		// A spread over 0.3 shows the output varies, and the next check shows equal inputs give
		// equal output.
		Assert.True(values.Max() - values.Min() > 0.3f);
		Assert.Equal(values[7], Noise.GetNoise(7 * 0.37 - 70, 7 * 0.11));
	}
}
