/*
 * Converts CSS time values between milliseconds and seconds and reports Time as its unit kind, 1
 * as its scale and ms as its default unit.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class DurationUnitConverter : fsk
{
    [SpecialName]
    protected override CssUnitKind GetUnitKind()
    {
        return CssUnitKind.Time;
    }

    [SpecialName]
    protected override int GetScale()
    {
        return 1;
    }

    [SpecialName]
    protected override CssUnit2 GetDefaultUnit()
    {
        return CssUnit2.Ms;
    }

    public override bool IsSupportedUnit(CssUnit2 unit)
    {
        if (unit != CssUnit2.Ms)
        {
            return unit == CssUnit2.S;
        }

        return true;
    }

    protected override double ConvertUnits(
        CssUnit2 source,
        CssUnit2 target,
        double value)
    {
        // An unsupported target throws before any arithmetic runs. The source is not checked: only
        // source S multiplies, and any other source divides, so 2 s becomes 2000 ms and 1500 ms
        // becomes 1.5 s.
        if (!IsSupportedUnit(target))
        {
            throw new ArgumentException(StringTable2.GetString2(2122060481));
        }

        if (source == target)
        {
            return value;
        }

        if (source == CssUnit2.S)
        {
            return value * 1000.0;
        }

        return value / 1000.0;
    }
}
