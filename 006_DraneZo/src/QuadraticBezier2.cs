/*
 * An immutable quadratic Bezier curve that runs from Start to End and is pulled toward Control.
 * Evaluate gives the point at parameter t. ExactLength uses a closed-form integral, while
 * NumericalLength adds up short chords over small parameter steps. Both length methods handle
 * degenerate curves before the general case. ToString writes the three points between angle
 * brackets.
 */
using System;
using System.Globalization;
using System.Text;

internal struct QuadraticBezier2
{
  public readonly Vector2 Start;
  public readonly Vector2 Control;
  public readonly Vector2 End;

  public QuadraticBezier2(Vector2 start, Vector2 control, Vector2 end)
  {
    this.Start = start;
    this.Control = control;
    this.End = end;
  }

  public Vector2 Evaluate(float t)
  {
    // At t = 0 this gives Start, and at t = 1 it gives End. At t = 0.5 it gives a quarter each of
    // Start and End plus half of Control.
    return (1f - t) * (1f - t) * this.Start + 2f * t * (1f - t) * this.Control + t * t * this.End;
  }

  public double ExactLength()
  {
    // When Start equals End, the curve runs out and back, and its tip lies halfway to Control. For
    // example, Start = End = (0,0) with Control = (2,0) reaches (1,0) and returns, so the length
    // is 2.
    if (this.Start == this.End)
      return this.Start != this.Control ? (this.Start - this.Control).egie() : 0.0;
    // With Control on an endpoint, the curve moves straight from Start to End.
    if (this.Control == this.Start || this.Control == this.End)
      return (this.Start - this.End).egie();
    Vector2 first = this.Control - this.Start;
    // The derivative is 2(first + t·second). If egic is the dot product, a t² + b t + c is the
    // squared speed, and the two terms below integrate its square root over t from 0 to 1.
    Vector2 second = this.Start - 2f * this.Control + this.End;
    if (!second.egid())
    {
      float a = 4f * Vector2.egic(second, second);
      float b = 8f * Vector2.egic(first, second);
      float c = 4f * Vector2.egic(first, first);
      float num1 = 4f * c * a - b * b;
      float num2 = 2f * a + b;
      float num3 = a + b + c;
      // The square roots are taken in double, but the results are narrowed to float.
      float num4 = (float) (0.25f / a * (num2 * Math.Sqrt(num3) - b * Math.Sqrt(c)));
      // When 4ac - b² is zero, the logarithmic term would be multiplied by zero, so only num4 is
      // returned.
      if (num1 == 0f)
        return num4;
      float num5 = (float) (num1 / (8.0 * Math.Pow(a, 1.5)) * (Math.Log(2.0 * Math.Sqrt(a * num3) + num2) - Math.Log(2.0 * Math.Sqrt(a * c) + b)));
      return num4 + num5;
    }
    // When egid holds for second, the velocity is the constant 2·first, so the length is twice
    // first.egie().
    return 2f * first.egie();
  }

  public double NumericalLength()
  {
    if (this.Start == this.End)
      return this.Start != this.Control ? (this.Start - this.Control).egie() : 0.0;
    if (this.Control == this.Start || this.Control == this.End)
      return (this.Start - this.End).egie();
    float num1 = 0.001f;
    // The step in t targets chords of about 0.001 of the chord length between the endpoints. For
    // example, Start (0,0) and End (10,0) give a step of 0.0001, which is about 10000 chords.
    float num2 = num1 / (this.End - this.Start).egie();
    float num3 = 0f;
    float num4 = num2;
    while (num4 < 1.0)
    {
      num3 += (this.Evaluate(num4 - num2) - this.Evaluate(num4)).egie();
      num4 += num2;
    }
    // The last chord runs from the final sampled t below 1 to exactly 1, so no part of the curve
    // is skipped.
    num3 += (this.Evaluate(num4 - num2) - this.Evaluate(1f)).egie();
    return num3;
  }

  public override int GetHashCode()
  {
    // The multiply-and-xor by 397 mixes the three point hashes in order, so swapping Start and End
    // usually changes the hash.
    return (this.Start.GetHashCode() * 397 ^ this.Control.GetHashCode()) * 397 ^ this.End.GetHashCode();
  }

  public override string ToString()
  {
    return this.Format(CultureInfo.CurrentCulture);
  }

  private string Format(IFormatProvider provider)
  {
    // The culture's number group separator, followed by a space, is placed between the points.
    string ff = NumberFormatInfo.GetInstance(provider).NumberGroupSeparator;
    StringBuilder stringBuilder = Pool.fwzu();
    stringBuilder.Append('<');
    stringBuilder.Append(this.Start.egig(provider));
    stringBuilder.Append(ff);
    stringBuilder.Append(' ');
    stringBuilder.Append(this.Control.egig(provider));
    stringBuilder.Append(ff);
    stringBuilder.Append(' ');
    stringBuilder.Append(this.End.egig(provider));
    stringBuilder.Append('>');
    string result = stringBuilder.ToString();
    // fwzv receives the builder only after its text has been copied into result.
    Pool.fwzv(stringBuilder);
    return result;
  }
}
