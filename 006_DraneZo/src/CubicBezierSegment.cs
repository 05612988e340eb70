/*
 * Cubic Bézier segment that supports evaluation, de Casteljau splitting and two length estimates.
 * ApproximateLength sums short chords between sampled points. GetLength instead cuts the curve
 * into pieces near enough to quadratic, converts each piece with ToQuadratic and sums their
 * lengths. The points are readonly fields, so transforms and splits return new segments.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

internal struct CubicBezierSegment
{
	public CubicBezierSegment(Vector2F start, Vector2F control1, Vector2F control2, Vector2F end)
	{
		this.Start = start;
		this.Control1 = control1;
		this.Control2 = control2;
		this.End = end;
	}

	public static CubicBezierSegment FromCorner(float a, float b, float c, float d, float e, float f)
	{
		// Builds an elliptic arc from (a,b) to (e,f) around corner (c,d), with each control a
		// kappa fraction of the way toward the corner. For example, (0,1), corner (1,1) and (1,0)
		// give controls (0.552,1) and (1,0.552).
		return new CubicBezierSegment(new Vector2F(a, b), new Vector2F(a + (c - a) * 0.5522848f, b + (d - b) * 0.5522848f), new Vector2F(e + (c - e) * 0.5522848f, f + (d - f) * 0.5522848f), new Vector2F(e, f));
	}

	/// <summary>
	/// Runs from (0, radius.Y) to (radius.X, 0); each control sits kappa times the matching radius
	/// from its endpoint toward the corner.
	/// </summary>
	public static CubicBezierSegment FromQuadrant(Vector2F radius)
	{
		float num = 0.5522848f * radius.X;
		float num2 = 0.5522848f * radius.Y;
		return new CubicBezierSegment(new Vector2F(0f, radius.Y), new Vector2F(num, radius.Y), new Vector2F(radius.X, num2), new Vector2F(radius.X, 0f));
	}

	public static CubicBezierSegment Transform(CubicBezierSegment segment, IMatrix matrix)
	{
		return new CubicBezierSegment(Vector2F.Transform(segment.Start, matrix), Vector2F.Transform(segment.Control1, matrix), Vector2F.Transform(segment.Control2, matrix), Vector2F.Transform(segment.End, matrix));
	}

	public Vector2F PointAt(float t)
	{
		// Power-basis form of the cubic: t = 0 gives Start, and t = 1 gives End because the terms
		// then sum to End - Start.
		return this.Start + 3f * t * (this.Control1 - this.Start) + 3f * t * t * (this.Control2 - 2f * this.Control1 + this.Start) + t * t * t * (this.End - 3f * this.Control2 + 3f * this.Control1 - this.Start);
	}

	internal Vector2F GetQuadraticControl()
	{
		// Averages the quadratic controls implied by each end, (3*Control1 - Start)/2 and
		// (3*Control2 - End)/2.
		return (3f * this.Control2 - this.End + 3f * this.Control1 - this.Start) / 4f;
	}

	internal QuadraticCurve2 ToQuadratic()
	{
		return new QuadraticCurve2(this.Start, this.GetQuadraticControl(), this.End);
	}

	public CubicBezierSegment[] Split(float t)
	{
		Vector2F p01 = Vector2F.Lerp(this.Start, this.Control1, t);
		Vector2F p12 = Vector2F.Lerp(this.Control1, this.Control2, t);
		Vector2F p23 = Vector2F.Lerp(this.Control2, this.End, t);
		Vector2F p012 = Vector2F.Lerp(p01, p12, t);
		Vector2F p123 = Vector2F.Lerp(p12, p23, t);
		// Both halves share this evaluated point as their joint.
		Vector2F split = this.PointAt(t);
		return new CubicBezierSegment[]
		{
			new CubicBezierSegment(this.Start, p01, p012, split),
			new CubicBezierSegment(split, p123, p23, this.End)
		};
	}

	private float GetDeviation()
	{
		return (this.End - 3f * this.Control2 + 3f * this.Control1 - this.Start).Length() / 2f;
	}

	private float GetSplitParameter()
	{
		// The piece parameter is (Tolerance * 0.001 / deviation)^(1/3), so a larger deviation
		// gives a shorter piece. A zero deviation gives infinity, and the curve is then left
		// unsplit.
		double num = CubicBezierSegment.Tolerance * 0.0010000000474974513;
		return (float)Math.Pow(num / this.GetDeviation(), CubicBezierSegment.OneThird);
	}

	internal double ApproximateLength()
	{
		Vector2F delta = this.End - this.Start;
		// The step keeps samples about 0.05 units of chord apart; a chord of 10 gives a step of
		// 0.005, or about 200 samples.
		float step = 0.05f / delta.Length();
		float length = 0f;
		float t;
		for (t = step; t < 1f; t += step)
		{
			delta = this.PointAt(t - step) - this.PointAt(t);
			length += delta.Length();
		}
		// The loop stops before t = 1, so the last segment up to End is added here.
		if (t - step < 1f)
		{
			delta = this.PointAt(t - step) - this.End;
			length += delta.Length();
		}
		return (double)length;
	}

	internal double GetQuadraticLength()
	{
		return this.ToQuadratic().ComputeLength();
	}

	internal double GetLength()
	{
		float num = 0f;
		CubicBezierSegment segment = this;
		List<CubicBezierSegment> list = new List<CubicBezierSegment>();
		// Each parameter is computed on the remaining tail, so it is relative to that tail and not
		// to the original curve.
		while ((num = segment.GetSplitParameter()) < 1f)
		{
			CubicBezierSegment[] array = segment.Split(num);
			list.Add(array[0]);
			segment = array[1];
		}
		list.Add(segment);
		return list.Sum((CubicBezierSegment s) => s.GetQuadraticLength());
	}

	public override int GetHashCode()
	{
		return (((this.Start.GetHashCode() * 397 ^ this.Control1.GetHashCode()) * 397 ^ this.Control2.GetHashCode()) * 397) ^ this.End.GetHashCode();
	}

	public override string ToString()
	{
		return this.Format(CultureInfo.CurrentCulture);
	}

	private string Format(IFormatProvider provider)
	{
		// The culture's group separator plus a space goes between the four points, and angle
		// brackets enclose them.
		string text = NumberFormatInfo.GetInstance(provider).NumberGroupSeparator;
		StringBuilder stringBuilder = StringBuilderPool.Acquire();
		stringBuilder.Append('<');
		stringBuilder.Append(this.Start.ToString(provider));
		stringBuilder.Append(text);
		stringBuilder.Append(' ');
		stringBuilder.Append(this.Control1.ToString(provider));
		stringBuilder.Append(text);
		stringBuilder.Append(' ');
		stringBuilder.Append(this.Control2.ToString(provider));
		stringBuilder.Append(text);
		stringBuilder.Append(' ');
		stringBuilder.Append(this.End.ToString(provider));
		stringBuilder.Append('>');
		string result = stringBuilder.ToString();
		StringBuilderPool.Release(stringBuilder);
		return result;
	}

	public readonly Vector2F Start;

	public readonly Vector2F Control1;

	public readonly Vector2F Control2;

	public readonly Vector2F End;

	private static double Sqrt3 = Math.Sqrt(3.0);

	/// <summary>
	/// Static initializers run in textual order, so Sqrt3 must stay above this field for it to read
	/// a computed value.
	/// </summary>
	private static double Tolerance = 18.0 / CubicBezierSegment.Sqrt3;

	private static double OneThird = 1.0 / 3.0;

	private static double ErrorFactor = CubicBezierSegment.Sqrt3 / 36.0;
}
