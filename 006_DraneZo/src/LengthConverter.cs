using System;

internal sealed class LengthConverter : Measurement3
{
    /// <summary>
    /// Lazily filled ratio caches in which 0 means not yet computed. Once nonzero they are never
    /// reset in this class, so they keep the precision read on first use. A dpi of 0 leaves them at
    /// 0, and they are recomputed on every call.
    /// </summary>
    private int _pointsPerInch;
    private double _pointsPerCm;
    private double _pointsPerMm;
    private double _pointsPerQuarter;
    private double _picasPerInch;
    private double _picasPerCm;
    private double _picasPerMm;
    private double _picasPerQuarter;
    private double _pixelsPerInch;
    private double _pixelsPerCm;
    private double _pixelsPerMm;
    private double _pixelsPerQuarter;

    /// <summary>
    /// Rejects any unit outside IsValidUnit; the dpi is stored as the precision that PointsPerInch
    /// reads.
    /// </summary>
    public LengthConverter(CssUnit2 inputType, double value, int dpi) : base(inputType)
    {
        if (!IsValidUnit(inputType))
        {
            throw new ArgumentException(String.Format(StringDecoder2.GetString(1580495708), inputType));
        }

        SetPrecision(dpi);
        SetValue(value);
    }

    private int PointsPerInch()
    {
        if (_pointsPerInch == 0)
        {
            // The precision, that is the dpi given to the constructor, serves directly as points
            // per inch, so a dpi of 72 gives 72.
            _pointsPerInch = GetPrecision();
        }

        return _pointsPerInch;
    }

    private double PointsPerCm()
    {
        if (_pointsPerCm == 0)
        {
            // At a dpi of 72 this gives 72 / 2.54 ≈ 28.35 per cm; the mm and quarter versions
            // below give 72 / 25.4 ≈ 2.83 and 72 / 101.6 ≈ 0.71.
            _pointsPerCm = PointsPerInch() / 2.54;
        }

        return _pointsPerCm;
    }

    private double PointsPerMm()
    {
        if (_pointsPerMm == 0)
        {
            _pointsPerMm = PointsPerInch() / 25.4;
        }

        return _pointsPerMm;
    }

    private double PointsPerQuarter()
    {
        if (_pointsPerQuarter == 0)
        {
            _pointsPerQuarter = PointsPerInch() / 101.6;
        }

        return _pointsPerQuarter;
    }

    private double PicasPerInch()
    {
        if (_picasPerInch == 0)
        {
            // Floating-point division: a dpi of 100 gives about 8.33 picas.
            _picasPerInch = PointsPerInch() / 12d;
        }

        return _picasPerInch;
    }

    private double PicasPerCm()
    {
        if (_picasPerCm == 0)
        {
            _picasPerCm = PointsPerCm() / 12d;
        }

        return _picasPerCm;
    }

    private double PicasPerMm()
    {
        if (_picasPerMm == 0)
        {
            _picasPerMm = PointsPerMm() / 12d;
        }

        return _picasPerMm;
    }

    private double PicasPerQuarter()
    {
        if (_picasPerQuarter == 0)
        {
            // A quarter is 1/40 cm, so this divides picas per cm by 40; the pixel version below
            // takes the same step.
            _picasPerQuarter = PicasPerCm() / 40d;
        }

        return _picasPerQuarter;
    }

    private double PixelsPerInch()
    {
        if (_pixelsPerInch == 0)
        {
            // Pixels are points divided by 0.75, so a dpi of 72 gives 96 pixels per inch.
            _pixelsPerInch = PointsPerInch() / 0.75;
        }

        return _pixelsPerInch;
    }

    private double PixelsPerCm()
    {
        if (_pixelsPerCm == 0)
        {
            _pixelsPerCm = PointsPerCm() / 0.75;
        }

        return _pixelsPerCm;
    }

    private double PixelsPerMm()
    {
        if (_pixelsPerMm == 0)
        {
            _pixelsPerMm = PointsPerMm() / 0.75;
        }

        return _pixelsPerMm;
    }

    private double PixelsPerQuarter()
    {
        if (_pixelsPerQuarter == 0)
        {
            _pixelsPerQuarter = PixelsPerCm() / 40d;
        }

        return _pixelsPerQuarter;
    }

    public bool IsAbsolute()
    {
        // Every unit except Percentage counts as absolute.
        return GetUnit() != CssUnit2.Percentage;
    }

    protected override UnitKind Kind => UnitKind.Length;

    protected override int Scale => 10000;

    protected override CssUnit2 DisplayUnit => CssUnit2.Point;

    public override bool IsValidUnit(CssUnit2 type)
    {
        return type == CssUnit2.Cm ||
               type == CssUnit2.Mm ||
               type == CssUnit2.Quarter ||
               type == CssUnit2.Pica ||
               type == CssUnit2.Point ||
               type == CssUnit2.Pixel ||
               type == CssUnit2.Inch ||
               type == CssUnit2.Percentage;
    }

    public override double ConvertTo(CssUnit2 type)
    {
        if (!IsValidUnit(type))
        {
            throw new ArgumentException(String.Format(StringDecoder2.GetString(1580495708), type));
        }

        // An absolute length cannot become a percentage; only a percentage value may be asked for
        // Percentage.
        if (type == CssUnit2.Percentage && IsAbsolute())
        {
            throw new ArgumentException(StringDecoder2.GetString(1580495631));
        }

        return base.ConvertTo(type);
    }

    /// <summary>
    /// An absolute value, or a request for Percentage, converts directly. Otherwise this value is a
    /// percentage of fromUnit: fromUnit's length in the target unit is multiplied by the percentage
    /// and divided by 100. For example, 50 percent of 10 cm asked in Mm gives 100 × 50 / 100 = 50.
    /// </summary>
    public double ToDots(CssUnit2 type, LengthConverter fromUnit)
    {
        if (IsAbsolute() || type == CssUnit2.Percentage)
        {
            return ConvertTo(type);
        }

        var pixelsBase = fromUnit.ConvertTo(type);
        var percentBase = ConvertTo(CssUnit2.Percentage);
        var res = pixelsBase * percentBase / 100d;

        return res;
    }

    protected override double Convert(CssUnit2 fromType, CssUnit2 toType, double value)
    {
        if (fromType == toType)
        {
            return value;
        }

        // Percentages pass through unchanged in either direction; ConvertTo refuses an absolute
        // value with a Percentage target before reaching here.
        if (fromType == CssUnit2.Percentage || toType == CssUnit2.Percentage)
        {
            return value;
        }

        // Metric, quarter and inch pairs use fixed factors: 10 mm and 40 quarters per cm, 4
        // quarters per mm, and 2.54 cm or 101.6 quarters per inch. The remaining pairs use the
        // dpi-based ratios, except pica-point, point-pixel and pica-pixel, which use the fixed 12
        // and 0.75.
        switch (fromType)
        {
            case CssUnit2.Cm:
            {
                switch (toType)
                {
                    case CssUnit2.Mm:
                        return value * 10;

                    case CssUnit2.Point:
                        return value * PointsPerCm();

                    case CssUnit2.Quarter:
                        return value * 40;

                    case CssUnit2.Inch:
                        return value / 2.54;

                    case CssUnit2.Pica:
                        return value * PicasPerCm();

                    case CssUnit2.Pixel:
                        return value * PixelsPerCm();
                }

                break;
            }
            case CssUnit2.Mm:
            {
                switch (toType)
                {
                    case CssUnit2.Cm:
                        return value / 10;

                    case CssUnit2.Quarter:
                        return value * 4;

                    case CssUnit2.Inch:
                        return value / 25.4;

                    case CssUnit2.Pica:
                        return value * PicasPerMm();

                    case CssUnit2.Point:
                        return value * PointsPerMm();

                    case CssUnit2.Pixel:
                        return value * PixelsPerMm();
                }

                break;
            }
            case CssUnit2.Quarter:
            {
                switch (toType)
                {
                    case CssUnit2.Cm:
                        return value / 40;

                    case CssUnit2.Mm:
                        return value / 4;

                    case CssUnit2.Inch:
                        return value / 101.6;

                    case CssUnit2.Pica:
                        return value * PicasPerQuarter();

                    case CssUnit2.Point:
                        return value * PointsPerQuarter();

                    case CssUnit2.Pixel:
                        return value * PixelsPerQuarter();
                }

                break;
            }
            case CssUnit2.Inch:
            {
                switch (toType)
                {
                    case CssUnit2.Point:
                        return value * PointsPerInch();

                    case CssUnit2.Cm:
                        return value * 2.54;

                    case CssUnit2.Quarter:
                        return value * 101.6;

                    case CssUnit2.Mm:
                        return value * 25.4;

                    case CssUnit2.Pica:
                        return value * PicasPerInch();

                    case CssUnit2.Pixel:
                        return value * PixelsPerInch();
                }

                break;
            }
            case CssUnit2.Pica:
            {
                switch (toType)
                {
                    case CssUnit2.Point:
                        return value * 12;

                    case CssUnit2.Inch:
                        return value / PicasPerInch();

                    case CssUnit2.Cm:
                        return value / PicasPerCm();

                    case CssUnit2.Mm:
                        return value / PicasPerMm();

                    case CssUnit2.Quarter:
                        return value / PicasPerQuarter();

                    case CssUnit2.Pixel:
                        // Fixed at 12 / 0.75 = 16 pixels per pica whatever the dpi, while pica to
                        // inch divides by dpi / 12. At dpi 72, 3 picas give 48 pixels and 0.5
                        // inch.
                        return value * 12 / 0.75;
                }

                break;
            }
            case CssUnit2.Point:
            {
                switch (toType)
                {
                    case CssUnit2.Pica:
                        return value / 12;

                    case CssUnit2.Inch:
                        return value / PointsPerInch();

                    case CssUnit2.Pixel:
                        return value / 0.75;

                    case CssUnit2.Cm:
                        return value / PointsPerCm();

                    case CssUnit2.Mm:
                        return value / PointsPerMm();

                    case CssUnit2.Quarter:
                        return value / PointsPerQuarter();
                }

                break;
            }
            case CssUnit2.Pixel:
            {
                switch (toType)
                {
                    case CssUnit2.Point:
                        return value * 0.75;

                    case CssUnit2.Cm:
                        return value / PixelsPerCm();

                    case CssUnit2.Mm:
                        return value / PixelsPerMm();

                    case CssUnit2.Quarter:
                        return value / PixelsPerQuarter();

                    case CssUnit2.Inch:
                        return value / PixelsPerInch();

                    case CssUnit2.Pica:
                        // The inverse of the pica case: 16 pixels give 16 × 0.75 / 12 = 1 pica.
                        return value * 0.75 / 12;
                }

                break;
            }
        }

        // Reached only when a unit lies outside the seven absolute ones in the cases, since each
        // case covers all six other units.
        throw new ApplicationException(StringDecoder2.GetString(1580494427));
    }
}
