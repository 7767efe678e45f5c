using UnityEngine;

/// <summary>
/// Cubic Bezier curve: GetPointAtTime(0) is the start, GetPointAtTime(1) the end, and the two
/// control points pull the curve between them.
/// </summary>
public class SimpleBezierCurve {
	Vector3 start;
	Vector3 control1;
	Vector3 control2;
	Vector3 end;

	public SimpleBezierCurve(Vector3 start, Vector3 control1, Vector3 control2, Vector3 end) {
		this.start = start;
		this.control1 = control1;
		this.control2 = control2;
		this.end = end;
	}

	public Vector3 GetPointAtTime(float t) {
		float u = 1 - t;
		return u * u * u * start + 3 * u * u * t * control1 + 3 * u * t * t * control2 + t * t * t * end;
	}
}
