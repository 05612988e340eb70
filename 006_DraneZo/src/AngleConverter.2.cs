/*
 * Converts an angle value between degree, radian, grad and turn units by a nested switch on source
 * and target unit. The base class is given degree as the default unit and angle as the quantity.
 * Conversions out of turns wrap the value to its fractional part first.
 */
using System;

internal sealed class AngleConverter : LengthBase
{
    protected override int MaxIterations() { return 1000; }
    protected override CssUnit3 DefaultUnit() { return CssUnit3.Degree; }
    protected override LengthUnit2 Quantity() { return LengthUnit2.Angle; }

    public override bool IsSupportedUnit(CssUnit3 low)
    {
        return low == CssUnit3.Degree || low == CssUnit3.Radian || low == CssUnit3.Grad || low == CssUnit3.Turn;
    }

    protected override double ConvertValue(CssUnit3 src, CssUnit3 dst, double srcValue)
    {
        // Either unit outside the four angle units raises an ArgumentException before any
        // arithmetic.
        if (!IsSupportedUnit(src) || !IsSupportedUnit(dst))
            throw new ArgumentException(StringTable5.Lookup(-844775041));
        // Same-unit requests return the input unchanged, even for turns, so no wrapping happens
        // there.
        if (src == dst)
            return srcValue;
        switch (src)
        {
            case CssUnit3.Degree:
                switch (dst)
                {
                    case CssUnit3.Radian: return srcValue / 57.295779;
                    // Divides by 0.9 degrees per grad, so 90 degrees gives 100 grad.
                    case CssUnit3.Grad: return srcValue / (360.0 / 400.0);
                    case CssUnit3.Turn: return srcValue / 360.0;
                    default: break;
                }
                break;
            case CssUnit3.Radian:
                switch (dst)
                {
                    case CssUnit3.Degree: return srcValue * 57.295779;
                    case CssUnit3.Grad: return srcValue / 0.015707;
                    case CssUnit3.Turn: return srcValue / 6.283185;
                    default: break;
                }
                break;
            case CssUnit3.Grad:
                switch (dst)
                {
                    case CssUnit3.Degree: return srcValue * (360.0 / 400.0);
                    case CssUnit3.Radian: return srcValue * 0.015707;
                    case CssUnit3.Turn: return srcValue / 400.0;
                    default: break;
                }
                break;
            case CssUnit3.Turn:
            {
                // Only the fractional turn is converted, keeping the sign: 2.25 turns gives 0.25,
                // then 90 degrees, and -0.25 turns gives -90 degrees.
                double fmod = srcValue % 1;
                // A whole number of turns (remainder within 0.00001 of zero) counts as one full
                // turn, so 2 turns gives 360 degrees rather than 0.
                if (Math.Abs(fmod) < 0.00001)
                    fmod = 1;
                switch (dst)
                {
                    case CssUnit3.Degree: return fmod * 360.0;
                    case CssUnit3.Radian: return fmod * 6.283185;
                    case CssUnit3.Grad: return fmod * 400.0;
                    default: break;
                }
                break;
            }
        }
        // Reached only when a nested switch falls through to its default.
        throw new ApplicationException(StringTable5.Lookup(-844775142));
    }
}
