/*
 * Holds a length in one unit and converts it to any unit the switches list. Every cross-unit
 * conversion goes through metres: ToMeters turns the stored value into metres with a per-unit
 * factor, and ConvertValue turns metres into the target unit with the inverse factor. ConvertTo is
 * the public entry, and the As methods are fixed-target shortcuts to it. A same-unit request
 * returns the stored value untouched. The UserSpaceUnits factor reads the shared static
 * PointsPerInch.
 */
using System;

internal sealed class Length2
{
    /// <summary>
    /// Nullable, but the only constructor always assigns it; GetUnit falls back to Meters when it
    /// is empty.
    /// </summary>
    private readonly DecimalMode? _unit;
    private readonly double _value;

    public Length2(DecimalMode unit, double value)
    {
        _value = value;
        _unit = unit;
    }

    /// <summary>
    /// Static and writable, so one value serves every instance, and UserSpaceUnits conversions in
    /// both directions use whatever it holds at call time.
    /// </summary>
    private static int PointsPerInch = 72;

    internal static DecimalMode DefaultUnit()
    {
        return DecimalMode.Meters;
    }

    internal DecimalMode GetUnit()
    {
        return _unit.GetValueOrDefault(DefaultUnit());
    }

    public double GetValue()
    {
        return _value;
    }

    /// <summary>
    /// Targets Centimeters; AsDefaultUnit is the method that yields metres.
    /// </summary>
    internal double AsMeters()
    {
        return ConvertTo(DecimalMode.Centimeters);
    }

    internal double AsDecimeters()
    {
        return ConvertTo(DecimalMode.Decimeters);
    }

    internal double AsPicas()
    {
        return ConvertTo(DecimalMode.Picas);
    }

    internal double AsPoints()
    {
        return ConvertTo(DecimalMode.Points);
    }

    internal double AsFathoms()
    {
        return ConvertTo(DecimalMode.Fathoms);
    }

    internal double AsFeet()
    {
        return ConvertTo(DecimalMode.Feet);
    }

    internal double AsInches()
    {
        return ConvertTo(DecimalMode.Inches);
    }

    internal double AsKilometers()
    {
        return ConvertTo(DecimalMode.Kilometers);
    }

    internal double AsDefaultUnit()
    {
        return ConvertTo(DecimalMode.Meters);
    }

    internal double AsMicroinches()
    {
        return ConvertTo(DecimalMode.Microinches);
    }

    internal double AsMicrometers()
    {
        return ConvertTo(DecimalMode.Micrometers);
    }

    internal double AsMillimeters()
    {
        return ConvertTo(DecimalMode.Millimeters);
    }

    internal double AsNanometers()
    {
        return ConvertTo(DecimalMode.Nanometers);
    }

    internal double AsCiceros()
    {
        return ConvertTo(DecimalMode.Ciceros);
    }

    internal double AsTexPoints()
    {
        return ConvertTo(DecimalMode.TexPoints);
    }

    internal double AsTwips()
    {
        return ConvertTo(DecimalMode.Twips);
    }

    internal double AsFineInches()
    {
        return ConvertTo(DecimalMode.FineInches);
    }

    internal double AsKilowattHours()
    {
        return ConvertTo(DecimalMode.KilowattHours);
    }

    /// <summary>
    /// Targets HalfPoints, 144 per inch.
    /// </summary>
    internal double AsQuarterPoints()
    {
        return ConvertTo(DecimalMode.HalfPoints);
    }

    /// <summary>
    /// Targets UserSpaceUnits, at PointsPerInch per inch.
    /// </summary>
    internal double AsPointsAlt()
    {
        return ConvertTo(DecimalMode.UserSpaceUnits);
    }

    /// <summary>
    /// Example: a value of 2 in Inches gives 2 * 0.0254 = 0.0508 m. Point-based units first divide
    /// by their count per inch, so 144 HalfPoints gives 144 / 144 * 0.0254 = 0.0254 m.
    /// </summary>
    private double ToMeters()
    {
        switch (GetUnit())
        {
            case DecimalMode.Centimeters:
                return _value * 0.01;
            case DecimalMode.Decimeters:
                return _value * 0.1;
            // 6 picas give 6 / 236.220472441, about 0.0254 m.
            case DecimalMode.Picas:
                return _value / 236.220472441;
            case DecimalMode.Points:
                // 72 points give 0.0254 m; TexPoints below use 72.27 per inch instead.
                return _value / 72d * 0.0254;
            case DecimalMode.Fathoms:
                return _value * 1.8288;
            case DecimalMode.Feet:
                return _value * 0.3048;
            case DecimalMode.Inches:
                return _value * 0.0254;
            case DecimalMode.Kilometers:
                return _value * 1000d;
            case DecimalMode.Meters:
                return _value;
            case DecimalMode.Microinches:
                return _value * 2.54e-08;
            case DecimalMode.Micrometers:
                return _value * 1e-06;
            case DecimalMode.Mils:
                return _value * 2.54e-05;
            case DecimalMode.Miles:
                return _value * 1609.34;
            case DecimalMode.Millimeters:
                return _value * 0.001;
            case DecimalMode.Nanometers:
                return _value * 1e-09;
            case DecimalMode.NauticalMiles:
                return _value * 1852d;
            case DecimalMode.Ciceros:
                return _value / 237.106301584;
            case DecimalMode.TexPoints:
                return _value / 72.27 * 0.0254;
            case DecimalMode.Shackles:
                return _value * 27.432;
            // 56692.913385826 equals 1440 / 0.0254, the same ratio FineInches uses, so 1440 of
            // either unit gives 0.0254 m.
            case DecimalMode.Twips:
                return _value / 56692.913385826;
            // Uses the ratio 1200 / 3937 m per foot, so 3937 gives exactly 1200 m.
            case DecimalMode.SurveyFeet:
                return _value * 1200d / 3937d;
            case DecimalMode.Yards:
                return _value * 0.9144;
            case DecimalMode.FineInches:
                return _value / 1440d * 0.0254;
            case DecimalMode.KilowattHours:
                return _value / 3.6e+07;
            case DecimalMode.HalfPoints:
                return _value / 144d * 0.0254;
            case DecimalMode.UserSpaceUnits:
                return _value / PointsPerInch * 0.0254;
        }
        // Reached only by a unit that matches no case above.
        throw new ArgumentException(StringDecoder2.GetString(1580271755));
    }

    /// <summary>
    /// Inverts the ToMeters factor for the target. Example: 2 Inches becomes 0.0508 m, then 0.0508
    /// / 0.0254 * 72 = 144 Points.
    /// </summary>
    private double ConvertValue(DecimalMode target)
    {
        // The same-unit shortcut skips the round trip through metres, so no rounding creeps in,
        // and no exception is thrown even for a unit that has no case.
        if (GetUnit() == target)
        {
            return _value;
        }
        double meters = ToMeters();
        switch (target)
        {
            case DecimalMode.Centimeters:
                return meters / 0.01;
            case DecimalMode.Decimeters:
                return meters / 0.1;
            case DecimalMode.Picas:
                return meters * 236.220472441;
            case DecimalMode.Points:
                return meters / 0.0254 * 72d;
            case DecimalMode.Fathoms:
                return meters / 1.8288;
            case DecimalMode.Feet:
                return meters / 0.3048;
            case DecimalMode.Inches:
                return meters / 0.0254;
            case DecimalMode.Kilometers:
                return meters / 1000d;
            case DecimalMode.Meters:
                return meters;
            case DecimalMode.Microinches:
                return meters / 2.54e-08;
            case DecimalMode.Micrometers:
                return meters / 1e-06;
            case DecimalMode.Mils:
                return meters / 2.54e-05;
            case DecimalMode.Miles:
                return meters / 1609.34;
            case DecimalMode.Millimeters:
                return meters / 0.001;
            case DecimalMode.Nanometers:
                return meters / 1e-09;
            case DecimalMode.NauticalMiles:
                return meters / 1852d;
            case DecimalMode.Ciceros:
                return meters * 237.106301584;
            case DecimalMode.TexPoints:
                return meters / 0.0254 * 72.27;
            case DecimalMode.Shackles:
                return meters / 27.432;
            case DecimalMode.Twips:
                return meters * 56692.913385826;
            case DecimalMode.SurveyFeet:
                return meters * 3937d / 1200d;
            case DecimalMode.Yards:
                return meters / 0.9144;
            case DecimalMode.FineInches:
                return meters * 72d * 20d / 0.0254;
            case DecimalMode.KilowattHours:
                return meters * 3.6e+07;
            case DecimalMode.HalfPoints:
                return meters * 144d / 0.0254;
            case DecimalMode.UserSpaceUnits:
                // With PointsPerInch at 72, 0.0254 m gives 72.
                return meters * PointsPerInch / 0.0254;
        }
        throw new ArgumentException(StringDecoder2.GetString(1580271755));
    }

    public double ConvertTo(DecimalMode target)
    {
        if (GetUnit() == target)
        {
            return Convert.ToDouble(_value);
        }
        return Convert.ToDouble(ConvertValue(target));
    }
}
