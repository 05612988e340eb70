/*
 * Wraps a double angle value with value-based equality and conversions through UnitConverter2.
 * Create normalizes the value into the range from zero to one full circle inclusive, in converter
 * units, while the constructors and FromDegrees store their input unchanged.
 */
using System;

internal sealed class Angle
{
    private double value;

    public Angle()
    {
        value = 0d;
    }

    public Angle(double value)
    {
        this.value = value;
    }

    public static Angle Create(double value)
    {
        Angle angle = new Angle(value);
        angle.Normalize();
        return angle;
    }

    public static Angle FromDegrees(double degrees)
    {
        return new Angle(UnitConverter2.DegreesToUnits(degrees));
    }

    public bool EqualsAngle(Angle other)
    {
        if (ReferenceEquals(null, other))
        {
            return false;
        }
        if (ReferenceEquals(this, other))
        {
            return true;
        }
        return other.value.Equals(value);
    }

    public override bool Equals(object obj)
    {
        if (ReferenceEquals(null, obj))
        {
            return false;
        }
        if (ReferenceEquals(this, obj))
        {
            return true;
        }
        if (obj.GetType() != typeof(Angle))
        {
            return false;
        }
        return EqualsAngle((Angle)obj);
    }

    public override int GetHashCode()
    {
        return value.GetHashCode();
    }

    /// <summary>
    /// Brings value into [0, full circle]. The % operator keeps the sign, so the loop then adds one
    /// circle to negatives. For example, with a 360-unit circle, -450 becomes -90 and then 270.
    /// Exactly 360 is left as is, because the remainder only runs above a full circle.
    /// </summary>
    private void Normalize()
    {
        double fullCircle = UnitConverter2.DegreesToUnits(360d);
        if (Math.Abs(value) > fullCircle)
        {
            value %= fullCircle;
        }
        while (value < 0d)
        {
            value += fullCircle;
        }
    }

    public double GetDegrees()
    {
        return value;
    }

    public double ToRadians()
    {
        return UnitConverter2.UnitsToRadians(GetDegrees());
    }

    public double ToGradians()
    {
        return UnitConverter2.UnitsToGradians(GetDegrees());
    }
}
