/*
 * Holds a double value tagged with a TagKind unit and routes all unit conversion through one
 * static TimeUnitConverter shared by every instance. Arithmetic and comparison operators delegate
 * to Quantity2.QuantityOps on the ValueFormatter2 base. Addition and subtraction then convert the
 * raw result from the parent of the left operand's tag back into that tag, and return a new
 * instance in the left operand's tag.
 */
using System;

[System.Runtime.InteropServices.ComVisible(true)]
[Scope(ElementKind.Class)]
internal sealed class Measurement2 : ValueFormatter2
{
  internal Measurement2(double a, TagKind b) : base(a, b)
  {
    // Applies styling from GetSourceData as soon as the base has stored the value and tag.
    this.ApplyStyle(this.GetSourceData());
  }

  private static readonly TimeUnitConverter converter = new TimeUnitConverter();

  internal void ApplyStyle(Measurement.ValueHolder a) => this.Initialize(a);

  protected override double ConvertValue(double a, TagKind b, TagKind c)
  {
    TimeUnitConverter timeConverter = Measurement2.converter;
    double a1 = a;
    TagKind b1 = b;
    TagKind c1 = c;
    return timeConverter.Combine(a1, b1, c1);
  }

  public static Measurement2 operator +(Measurement2 a, Measurement2 b)
  {
    double d = Quantity2.QuantityOps.Add((ValueFormatter2) a, (ValueFormatter2) b);
    // Whatever tag the right operand has, the sum is expressed in the left operand's tag.
    double a1 = Measurement2.converter.Combine(d, a.Token().GetParent(), a.Token());
    TagKind token = a.Token();
    return new Measurement2(a1, token);
  }

  public static Measurement2 operator -(Measurement2 a, Measurement2 b)
  {
    double d = Quantity2.QuantityOps.Subtract((ValueFormatter2) a, (ValueFormatter2) b);
    double a1 = Measurement2.converter.Combine(d, a.Token().GetParent(), a.Token());
    TagKind token = a.Token();
    return new Measurement2(a1, token);
  }

  public static bool operator <(Measurement2 a, Measurement2 b) => Quantity2.QuantityOps.Less((ValueFormatter2) a, (ValueFormatter2) b);

  public static bool operator >(Measurement2 a, Measurement2 b) => Quantity2.QuantityOps.Greater((ValueFormatter2) a, (ValueFormatter2) b);

  public static bool operator <=(Measurement2 a, Measurement2 b) => Quantity2.QuantityOps.LessOrEqual((ValueFormatter2) a, (ValueFormatter2) b);

  public static bool operator >=(Measurement2 a, Measurement2 b) => Quantity2.QuantityOps.GreaterOrEqual((ValueFormatter2) a, (ValueFormatter2) b);

  public static bool operator ==(Measurement2 a, Measurement2 b)
  {
    // Reference-equal operands, including two nulls, compare equal. A null left operand against a
    // non-null right gives false. Any other pair is compared through Equals viewed as Measurement.
    if ((object) a == (object) b)
      return true;
    return (object) a != null && a.Equals((Measurement) b);
  }

  public static bool operator !=(Measurement2 a, Measurement2 b) => !(a == b);
}
