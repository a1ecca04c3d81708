/*
 * Checks the nearest-point search on one cubic curve and point evaluation on a quadratic one.
 */
using UnityEngine;
using Utils;
using Xunit;

public class BezierUtilsTests
{
	private Vector2[] curve = { new Vector2(0f, 0f), new Vector2(1f, 2f), new Vector2(3f, 2f), new Vector2(4f, 0f) };

	[Fact]
	public void NearestPointIsAnEndpointBeyondTheEnds()
	{
		Assert.Equal(0f, BezierUtils.NearestPointOnCurve(new Vector2(-3f, -1f), curve).t);
		PointOnBezier end = BezierUtils.NearestPointOnCurve(new Vector2(7f, -1f), curve);
		Assert.Equal(1f, end.t);
		Assert.Equal(4f, end.point.x);
	}

	[Fact]
	public void NearestPointIsInsideTheCurveAboveItsMiddle()
	{
		// The curve is symmetric about x = 2, so the nearest point to (2, 3) is its middle: at t =
		// 0.5 it is (0 + 3·1 + 3·3 + 4)/8 = 2 across and (3·2 + 3·2)/8 = 1.5 up.
		PointOnBezier nearest = BezierUtils.NearestPointOnCurve(new Vector2(2f, 3f), curve);

		Assert.Equal(0.5f, nearest.t, 3);
		Assert.Equal(2f, nearest.point.x, 3);
		Assert.Equal(1.5f, nearest.point.y, 3);
	}

	[Fact]
	public void PointOnACurveOfAnyDegree()
	{
		Vector3[] quadratic = { new Vector3(0f, 0f, 0f), new Vector3(1f, 2f, 0f), new Vector3(2f, 0f, 4f) };

		Vector3 middle = BezierUtils.FindBezierPoint(0.5f, quadratic);
		Assert.Equal(1f, middle.x, 5);
		Assert.Equal(1f, middle.y, 5);
		Assert.Equal(1f, middle.z, 5);
		// A t past 1 gives the last point: the quadratic formula itself would give z = 1.5² · 4 =
		// 9 here.
		Assert.Equal(4f, BezierUtils.FindBezierPoint(1.5f, quadratic).z);
	}
}
