/*
 * Three-float point with exact componentwise equality and an Equals built on ==. It uses the
 * default value-type hash code and a culture-invariant ToString whose format string comes from
 * StringDecoder2.
 */
using System;
using System.Globalization;

#nullable enable
internal struct Point3
{
  public float X;
  public float Y;
  public float Z;

  public static bool operator ==(Point3 left, Point3 right)
  {
    return left.X == right.X && left.Y == right.Y && left.Z == right.Z;
  }

  public static bool operator !=(Point3 left, Point3 right) => !(left == right);

  public override bool Equals(object? obj) => obj is Point3 && (Point3) obj == this;

  public override int GetHashCode() => base.GetHashCode();

  public override string ToString()
  {
    return string.Format((IFormatProvider) CultureInfo.InvariantCulture, StringDecoder2.GetString(1580217456), (object) this.X, (object) this.Y, (object) this.Z);
  }
}
