/*
 * Converts angle values among degrees, radians, grads and turns, and reports degrees as its
 * display unit and Angle as its kind. Convert rejects any unit outside those four and returns the
 * value unchanged when both units are the same. Otherwise it applies a fixed factor for each
 * ordered pair of units.
 */
using System;

internal sealed class AngleUnitConverter : Measurement3
{
    [System.Runtime.CompilerServices.SpecialName]
    protected override int Scale()
    {
        return 1000;
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected override CssUnit2 DisplayUnit()
    {
        return CssUnit2.Degree;
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected override UnitKind Kind()
    {
        return UnitKind.Angle;
    }

    public override bool IsValidUnit(CssUnit2 unit)
    {
        return unit == CssUnit2.Degree || unit == CssUnit2.Radian || unit == CssUnit2.Grad || unit == CssUnit2.Turn;
    }

    protected override double Convert(CssUnit2 from, CssUnit2 to, double value)
    {
        if (!IsValidUnit(from) || !IsValidUnit(to))
        {
            throw new System.ArgumentException(StringDecoder2.GetString(1580494780));
        }
        if (from == to)
        {
            return value;
        }
        switch (from)
        {
        case CssUnit2.Degree:
            switch (to)
            {
            case CssUnit2.Radian:
                // 57.295779 is degrees per radian (180/π), so 90 degrees gives about 1.5708.
                return value / 57.295779;
            case CssUnit2.Grad:
                return value / 0.9;
            case CssUnit2.Turn:
                return value / 360d;
            }
            break;
        case CssUnit2.Radian:
            switch (to)
            {
            case CssUnit2.Degree:
                return value * 57.295779;
            case CssUnit2.Grad:
                // 0.015707 is radians per grad (π/200) and 6.283185 is 2π, both rounded.
                return value / 0.015707;
            case CssUnit2.Turn:
                return value / 6.283185;
            }
            break;
        case CssUnit2.Grad:
            switch (to)
            {
            case CssUnit2.Degree:
                return value * 0.9;
            case CssUnit2.Radian:
                return value * 0.015707;
            case CssUnit2.Turn:
                return value / 400d;
            }
            break;
        case CssUnit2.Turn:
            // Turns are first reduced to their fractional part, so 1.25 turns becomes 0.25 and
            // gives 90 degrees; a negative value keeps its sign, so -0.25 gives -90.
            double fraction = value % 1d;
            // A whole number of turns, 0 included, is treated as one full turn, so 2 turns gives
            // 360 degrees rather than 720.
            if (System.Math.Abs(fraction) < 1e-05)
            {
                fraction = 1d;
            }
            switch (to)
            {
            case CssUnit2.Degree:
                return fraction * 360d;
            case CssUnit2.Radian:
                return fraction * 6.283185;
            case CssUnit2.Grad:
                return fraction * 400d;
            }
            break;
        }
        throw new System.ApplicationException(StringDecoder2.GetString(1580494427));
    }
}
