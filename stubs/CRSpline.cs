// Stand-in for the CRSpline spline component (not available here): a Catmull-Rom spline through its
// control points (the end points repeated as their own guides), for t in 0..1.
using System;
using UnityEngine;

public class CRSpline : MonoBehaviour
{
	public Vector3[] pts = new Vector3[0];

	void Segment(float t, out Vector3 a, out Vector3 b, out Vector3 c, out Vector3 d, out float u, out int sections)
	{
		int n = pts.Length;
		sections = Math.Max(n - 1, 1);
		float s = Mathf.Clamp01(t) * sections;
		int i = Math.Min((int)Math.Floor(s), sections - 1);
		u = s - i;
		a = pts[Math.Max(i - 1, 0)];
		b = pts[i];
		c = pts[Math.Min(i + 1, n - 1)];
		d = pts[Math.Min(i + 2, n - 1)];
	}

	public Vector3 Interp(float t)
	{
		Segment(t, out Vector3 a, out Vector3 b, out Vector3 c, out Vector3 d, out float u, out int sections);
		return 0.5f * ((-a + 3f * b - 3f * c + d) * (u * u * u) + (2f * a - 5f * b + 4f * c - d) * (u * u) + (c - a) * u + 2f * b);
	}

	public Vector3 Velocity(float t)
	{
		Segment(t, out Vector3 a, out Vector3 b, out Vector3 c, out Vector3 d, out float u, out int sections);
		return 0.5f * sections * (3f * (-a + 3f * b - 3f * c + d) * (u * u) + 2f * (2f * a - 5f * b + 4f * c - d) * u + (c - a));
	}
}
