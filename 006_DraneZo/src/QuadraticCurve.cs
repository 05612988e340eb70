/*
 * Represents a quadratic Bézier curve by its start, control and end points. Evaluation uses the
 * power form B(t) = a·t² + 2(P1−P0)·t + P0, where a = P0 − 2P1 + P2. Bounds come from the
 * endpoints plus the single interior extremum on each axis. Splitting methods write their results
 * into caller-supplied curves and skip any target that is null. Length is estimated by recursive
 * halving until the control polygon is close enough to the chord.
 */
using System;
using System.Drawing;

internal sealed partial class QuadraticCurve : CurveMath
{
  public PointF StartPoint;
  public PointF ControlPoint;
  public PointF EndPoint;
  /// <summary>
  /// Increments on every ApproximateLength call, including recursive ones, so it counts subdivision
  /// steps.
  /// </summary>
  internal static int LengthCallCount;

  public QuadraticCurve(float x0, float y0, float x1, float y1, float x2, float y2)
  {
    this.StartPoint = new PointF(x0, y0);
    this.ControlPoint = new PointF(x1, y1);
    this.EndPoint = new PointF(x2, y2);
  }

  public QuadraticCurve(PointF p1, PointF p2, PointF p3)
    : this(p1.X, p1.Y, p2.X, p2.Y, p3.X, p3.Y)
  {
  }

  public object Clone()
  {
    return new QuadraticCurve(this.StartPoint.X, this.StartPoint.Y, this.ControlPoint.X, this.ControlPoint.Y, this.EndPoint.X, this.EndPoint.Y);
  }

  public CurveMath Reverse()
  {
    return new QuadraticCurve(this.EndPoint.X, this.EndPoint.Y, this.ControlPoint.X, this.ControlPoint.Y, this.StartPoint.X, this.StartPoint.Y);
  }

  /// <summary>
  /// Writes [min, max] for one axis into E. It starts from the endpoints A and C, then checks the
  /// derivative root t = (A−B)/(A−2B+C). Example: A=0, B=10, C=0 gives t = −10/−20 = 0.5, value
  /// (−20·0.5 + 20)·0.5 + 0 = 5, so E becomes [0, 5].
  /// </summary>
  internal static void ComputeAxisExtrema(float A, float B, float C, float[] E)
  {
    if (C > A)
    {
      E[0] = A;
      E[1] = C;
    }
    else
    {
      E[0] = C;
      E[1] = A;
    }
    float num1 = A - 2f * B + C;
    float num2 = A - B;
    // A zero denominator means the derivative is linear with no root, so the endpoints are the
    // extremes.
    if (num1 == 0f)
      return;
    float num3 = num2 / num1;
    // A root outside the open range (0, 1) is not on the curve segment and is ignored.
    if (num3 <= 0f || num3 >= 1f)
      return;
    float num4 = ((A - 2f * B + C) * num3 + 2f * (B - A)) * num3 + A;
    if (num4 < E[0])
    {
      E[0] = num4;
    }
    else
    {
      if (num4 <= E[1])
        return;
      E[1] = num4;
    }
  }

  public float GetMinX()
  {
    float[] E = new float[2];
    QuadraticCurve.ComputeAxisExtrema(this.StartPoint.X, this.ControlPoint.X, this.EndPoint.X, E);
    return E[0];
  }

  public float GetMaxX()
  {
    float[] E = new float[2];
    QuadraticCurve.ComputeAxisExtrema(this.StartPoint.X, this.ControlPoint.X, this.EndPoint.X, E);
    return E[1];
  }

  public float GetMinY()
  {
    float[] E = new float[2];
    QuadraticCurve.ComputeAxisExtrema(this.StartPoint.Y, this.ControlPoint.Y, this.EndPoint.Y, E);
    return E[0];
  }

  public float GetMaxY()
  {
    float[] E = new float[2];
    QuadraticCurve.ComputeAxisExtrema(this.StartPoint.Y, this.ControlPoint.Y, this.EndPoint.Y, E);
    return E[1];
  }

  public RectangleF GetBounds()
  {
    float[] E1 = new float[2];
    QuadraticCurve.ComputeAxisExtrema(this.StartPoint.X, this.ControlPoint.X, this.EndPoint.X, E1);
    float[] E2 = new float[2];
    QuadraticCurve.ComputeAxisExtrema(this.StartPoint.Y, this.ControlPoint.Y, this.EndPoint.Y, E2);
    // Width and height are max minus min on each axis. Both are zero or positive because E is
    // ordered.
    return new RectangleF(E1[0], E2[0], E1[1] - E1[0], E2[1] - E2[0]);
  }

  public PointF GetTangent(float t)
  {
    // This is the derivative B'(t) = 2a·t + 2(P1−P0), computed for each axis.
    float x = 2f * (this.StartPoint.X - 2f * this.ControlPoint.X + this.EndPoint.X) * t + 2f * (this.ControlPoint.X - this.StartPoint.X);
    return new PointF(x, 2f * (this.StartPoint.Y - 2f * this.ControlPoint.Y + this.EndPoint.Y) * t + 2f * (this.ControlPoint.Y - this.StartPoint.Y));
  }

  public PointF PointAt(float t)
  {
    float x = ((this.StartPoint.X - 2f * this.ControlPoint.X + this.EndPoint.X) * t + 2f * (this.ControlPoint.X - this.StartPoint.X)) * t + this.StartPoint.X;
    return new PointF(x, ((this.StartPoint.Y - 2f * this.ControlPoint.Y + this.EndPoint.Y) * t + 2f * (this.ControlPoint.Y - this.StartPoint.Y)) * t + this.StartPoint.Y);
  }

  public CurveMath Subcurve(float t1, float t2)
  {
    float num1 = t2 - t1;
    PointF pointF1 = this.PointAt(t1);
    PointF pointF2 = this.GetTangent(t1);
    // The new control point is P(t1) + ½(t2−t1)·B'(t1). Reparameterizing the interval [t1, t2]
    // onto [0, 1] scales the tangent by (t2−t1), and a quadratic's control point lies half that
    // tangent away from its start.
    PointF p2 = new PointF(pointF1.X + 0.5f * num1 * pointF2.X, pointF1.Y + 0.5f * num1 * pointF2.Y);
    PointF pointF3 = this.PointAt(t2);
    return new QuadraticCurve(pointF1, p2, pointF3);
  }

  public void SplitInHalf(QuadraticCurve left, QuadraticCurve right)
  {
    if (left == null && right == null)
      return;
    // (x, y) is B(0.5) = a/4 + (P1−P0) + P0. (x1, x2) is B'(0.5)/4, so the left and right controls
    // lie that offset before and after the midpoint.
    float x = (this.StartPoint.X - 2f * this.ControlPoint.X + this.EndPoint.X) * 0.25f + (this.ControlPoint.X - this.StartPoint.X) + this.StartPoint.X;
    float y = (this.StartPoint.Y - 2f * this.ControlPoint.Y + this.EndPoint.Y) * 0.25f + (this.ControlPoint.Y - this.StartPoint.Y) + this.StartPoint.Y;
    float x1 = (this.StartPoint.X - 2f * this.ControlPoint.X + this.EndPoint.X) * 0.25f + (this.ControlPoint.X - this.StartPoint.X) * 0.5f;
    float x2 = (this.StartPoint.Y - 2f * this.ControlPoint.Y + this.EndPoint.Y) * 0.25f + (this.ControlPoint.Y - this.StartPoint.Y) * 0.5f;
    if (left != null)
    {
      left.StartPoint.X = this.StartPoint.X;
      left.StartPoint.Y = this.StartPoint.Y;
      left.ControlPoint.X = x - x1;
      left.ControlPoint.Y = y - x2;
      left.EndPoint.X = x;
      left.EndPoint.Y = y;
    }
    if (right == null)
      return;
    right.StartPoint.X = x;
    right.StartPoint.Y = y;
    right.ControlPoint.X = x + x1;
    right.ControlPoint.Y = y + x2;
    right.EndPoint.X = this.EndPoint.X;
    right.EndPoint.Y = this.EndPoint.Y;
  }

  internal float ApproximateLength(float left, float right, float length)
  {
    ++QuadraticCurve.LengthCallCount;
    float num1 = this.EndPoint.X - this.StartPoint.X;
    float num2 = this.EndPoint.Y - this.StartPoint.Y;
    float num3 = (float) Math.Sqrt((double) (num1 * num1 + num2 * num2));
    // num4 is the control polygon length and num3 is the chord length. When the polygon is below
    // the tolerance, or exceeds the chord by less than it, the average of the two is returned.
    // Example: (0,0), (1,0), (2,0) gives polygon 2 and chord 2, so the result is 2.
    float num4 = left + right;
    if (num4 < length)
      return (num4 + num3) * 0.5f;
    float num5 = num4 - num3;
    if (num5 < length)
      return (num4 + num3) * 0.5f;
    QuadraticCurve curve = new QuadraticCurve();
    // Otherwise the curve is split at t = 0.5. The midpoint is (P0+2P1+P2)/4 and the half-control
    // offset is (P2−P0)/4.
    float num6 = (this.StartPoint.X + 2f * this.ControlPoint.X + this.EndPoint.X) * 0.25f;
    float num7 = (this.StartPoint.Y + 2f * this.ControlPoint.Y + this.EndPoint.Y) * 0.25f;
    float num8 = 0.25f * num1;
    float num9 = 0.25f * num2;
    curve.StartPoint.X = this.StartPoint.X;
    curve.StartPoint.Y = this.StartPoint.Y;
    curve.ControlPoint.X = num6 - num8;
    curve.ControlPoint.Y = num7 - num9;
    curve.EndPoint.X = num6;
    curve.EndPoint.Y = num7;
    // One scratch curve is reused. The left half must be measured fully before it is overwritten
    // with the right half.
    float num10 = curve.MeasureWithin(length);
    curve.StartPoint.X = num6;
    curve.StartPoint.Y = num7;
    curve.ControlPoint.X = num6 + num8;
    curve.ControlPoint.Y = num7 + num9;
    curve.EndPoint.X = this.EndPoint.X;
    curve.EndPoint.Y = this.EndPoint.Y;
    return num10 + curve.MeasureWithin(length);
  }

  private float MeasureWithin(float length)
  {
    float num1 = this.ControlPoint.X - this.StartPoint.X;
    float num2 = this.ControlPoint.Y - this.StartPoint.Y;
    float num3 = this.EndPoint.X - this.ControlPoint.X;
    float num4 = this.EndPoint.Y - this.ControlPoint.Y;
    // Recomputes the two control legs for this half and recurses with the same absolute tolerance.
    return this.ApproximateLength((float) Math.Sqrt((double) (num1 * num1 + num2 * num2)), (float) Math.Sqrt((double) (num3 * num3 + num4 * num4)), length);
  }

  public float GetLength()
  {
    return this.GetLength(1E-06f);
  }

  public float GetLength(float flatness)
  {
    float num1 = this.ControlPoint.X - this.StartPoint.X;
    float num2 = this.ControlPoint.Y - this.StartPoint.Y;
    float left = (float) Math.Sqrt((double) (num1 * num1 + num2 * num2));
    float num3 = this.EndPoint.X - this.ControlPoint.X;
    float num4 = this.EndPoint.Y - this.ControlPoint.Y;
    float right = (float) Math.Sqrt((double) (num3 * num3 + num4 * num4));
    // The tolerance is relative: flatness times the control polygon length. The parameterless
    // overload uses 1e-6.
    float length = flatness * (left + right);
    return this.ApproximateLength(left, right, length);
  }

  public void SplitInHalf(CurveMath left, CurveMath right)
  {
    // A curve that is not a QuadraticCurve becomes null after the cast and is then skipped as a
    // target.
    QuadraticCurve leftCurve = left as QuadraticCurve;
    QuadraticCurve rightCurve = right as QuadraticCurve;
    this.SplitInHalf(leftCurve, rightCurve);
  }

  public void SplitAt(float t, CurveMath left, CurveMath right)
  {
    QuadraticCurve left1 = left as QuadraticCurve;
    QuadraticCurve right1 = right as QuadraticCurve;
    this.SplitAt(t, left1, right1);
  }

  public void SplitAt(float t, QuadraticCurve left, QuadraticCurve right)
  {
    PointF pointF1 = this.PointAt(t);
    PointF pointF2 = this.GetTangent(t);
    if (left != null)
    {
      left.StartPoint.X = this.StartPoint.X;
      left.StartPoint.Y = this.StartPoint.Y;
      // For the left piece the control is P(t) − t·B'(t)/2. For the right piece it is P(t) +
      // (1−t)·B'(t)/2. Both are derived from the tangent at the split point.
      left.ControlPoint.X = pointF1.X - pointF2.X * t * 0.5f;
      left.ControlPoint.Y = pointF1.Y - pointF2.Y * t * 0.5f;
      left.EndPoint.X = pointF1.X;
      left.EndPoint.Y = pointF1.Y;
    }
    if (right == null)
      return;
    right.StartPoint.X = pointF1.X;
    right.StartPoint.Y = pointF1.Y;
    right.ControlPoint.X = pointF1.X + pointF2.X * (1f - t) * 0.5f;
    right.ControlPoint.Y = pointF1.Y + pointF2.Y * (1f - t) * 0.5f;
    right.EndPoint.X = this.EndPoint.X;
    right.EndPoint.Y = this.EndPoint.Y;
  }
}
