/*
 * Holds one double angle and compares instances by that value. FromDegrees keeps its argument as
 * given and then wraps it into one turn, whose size comes from
 * UnitConversion.ScaleToAngleUnits(360.0). FromRadians scales its argument and does not wrap it.
 * The getters return the raw value or pass it through UnitConversion.
 */
using System;

internal sealed class Angle2
{
  private double value;

  public Angle2() => this.value = 0.0;

  public Angle2(double value) => this.value = value;

  public static Angle2 FromDegrees(double degrees)
  {
    double num = degrees;
    Angle2 angle = new Angle2(num);
    angle.Normalize();
    return angle;
  }

  public static Angle2 FromRadians(double radians) => new Angle2(UnitConversion.ScaleToAngleUnits(radians));

  public bool IsSameAs(Angle2 other)
  {
    if (other == null)
      return false;
    return object.ReferenceEquals(this, other) || other.value.Equals(this.value);
  }

  public override bool Equals(object obj)
  {
    if (obj == null)
      return false;
    if (object.ReferenceEquals(this, obj))
      return true;
    // The exact type test keeps a derived or foreign type from ever comparing equal. IsSameAs then
    // uses double.Equals, under which two NaN values are equal.
    return !(obj.GetType() != typeof (Angle2)) && this.IsSameAs((Angle2) obj);
  }

  public override int GetHashCode() => this.value.GetHashCode();

  /// <summary>
  /// The % step runs only when the magnitude is above a full turn, and then turns are added until
  /// the value is non-negative. With a turn of 360, -370 becomes -10 and then 350, while exactly
  /// 360 is left as it is.
  /// </summary>
  private void Normalize()
  {
    double num = UnitConversion.ScaleToAngleUnits(360.0);
    if (Math.Abs(this.value) > num)
      this.value %= num;
    while (this.value < 0.0)
      this.value += num;
  }

  public double GetValue() => this.value;

  public double GetSine() => UnitConversion.AngleUnitsToDegrees(this.GetValue());

  public double GetCosine() => UnitConversion.ScaleFromAngleUnits(this.GetValue());
}
