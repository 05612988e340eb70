/// <summary>
/// Holds a length in font-relative units (em, ex, ch, rem) or in points, and converts between them
/// by going through points. Each relative unit has its own LengthConverter slot that gives the size
/// of one unit. The constructor puts the given font size only in the slot for the starting unit;
/// points use the em slot. The other slots must be filled with the setters before any conversion
/// that uses them. Convert checks that both needed sizes exist with EnsureUnitSize. It then
/// multiplies by the size of the source unit in points and divides by the size of the target unit.
/// </summary>
internal sealed class RelativeLength : Measurement3
{
    /// <summary>
    /// Size of one unit of each kind, as a length of its own. Convert reads these through the
    /// getters on every call, so a setter's change applies to the next conversion.
    /// </summary>
    private LengthConverter ch;
    private LengthConverter ex;
    private LengthConverter em;
    private LengthConverter rem;

    public RelativeLength(
        CssUnit2 units,
        double conversionFactor,
        LengthConverter fontSize
        )
        : base(units)
    {
        // A missing font size is rejected before any slot is filled, so a new instance never
        // starts with its own unit's size empty.
        if ((Measurement3)fontSize == null)
            throw new System.ArgumentNullException(StringDecoder2.GetString(1580494864));

        // Only the slot for the starting unit gets the font size; the other three stay null until
        // a setter fills them.
        switch (units)
        {
            case CssUnit2.Em:
                SetEm(fontSize);
                break;

            case CssUnit2.Ex:
                SetEx(fontSize);
                break;

            case CssUnit2.Ch:
                SetCh(fontSize);
                break;

            case CssUnit2.Rem:
                SetRem(fontSize);
                break;

            // Points have no slot of their own, so the font size is stored as the em size.
            case CssUnit2.Point:
                SetEm(fontSize);
                break;

            // Any unit outside the five that IsValidUnit accepts is rejected here.
            default:
                throw new System.ArgumentOutOfRangeException(StringDecoder2.GetString(1580494885), units, null);
        }

        // conversionFactor is passed to SetValue as the measured amount, after the size slot has
        // been filled.
        SetValue(conversionFactor);
    }

    public LengthConverter GetCh()
    {
        return ch;
    }

    /// <summary>
    /// The setters replace a slot without checks; passing null makes later conversions involving
    /// that unit throw from EnsureUnitSize.
    /// </summary>
    public void SetCh(LengthConverter charWidth)
    {
        ch = charWidth;
    }

    public LengthConverter GetEx()
    {
        return ex;
    }

    public void SetEx(LengthConverter exSize)
    {
        ex = exSize;
    }

    public LengthConverter GetEm()
    {
        return em;
    }

    public void SetEm(LengthConverter emSize)
    {
        em = emSize;
    }

    public LengthConverter GetRem()
    {
        return rem;
    }

    public void SetRem(LengthConverter remSize)
    {
        rem = remSize;
    }

    /// <summary>
    /// Kind, Scale and DisplayUnit give fixed answers to the base class: font-relative, 1000 and
    /// points.
    /// </summary>
    protected override UnitKind Kind()
    {
        return UnitKind.FontRelative;
    }

    protected override int Scale()
    {
        return 1000;
    }

    protected override CssUnit2 DisplayUnit()
    {
        return CssUnit2.Point;
    }

    /// <summary>
    /// Accepts exactly the five units that the constructor's switch handles.
    /// </summary>
    public override bool IsValidUnit(
        CssUnit2 units
        )
        => units == CssUnit2.Em ||
           units == CssUnit2.Ch ||
           units == CssUnit2.Rem ||
           units == CssUnit2.Ex ||
           units == CssUnit2.Point;

    /// <summary>
    /// Every path goes through points: a relative value is multiplied by its own unit's size in
    /// points, then divided by the target unit's size when the target is relative. With em at 12pt
    /// and ex at 6pt, 2 em gives 2 * 12 / 6 = 4 ex, and 24 pt gives 24 / 12 = 2 em.
    /// </summary>
    protected override double Convert(
        CssUnit2 fromUnits,
        CssUnit2 toUnits,
        double value
        )
    {
        // Same-unit requests return early, so they work even when that unit's size slot is null.
        if (fromUnits == toUnits)
            return value;

        // Both sizes are checked before any division. Points need no size and pass this check
        // untouched.
        EnsureUnitSize(fromUnits);
        EnsureUnitSize(toUnits);

        switch (fromUnits)
        {
            case CssUnit2.Point:

                switch (toUnits)
                {
                    case CssUnit2.Em:
                        return value / GetEm().ConvertTo(CssUnit2.Point);

                    case CssUnit2.Ex:
                        return value / GetEx().ConvertTo(CssUnit2.Point);

                    case CssUnit2.Ch:
                        return value / GetCh().ConvertTo(CssUnit2.Point);

                    case CssUnit2.Rem:
                        return value / GetRem().ConvertTo(CssUnit2.Point);

                    case CssUnit2.Point:
                        return value;
                }

                break;

            case CssUnit2.Em:

                switch (toUnits)
                {
                    case CssUnit2.Point:
                        return value * GetEm().ConvertTo(CssUnit2.Point);

                    case CssUnit2.Ex:
                        return value * GetEm().ConvertTo(CssUnit2.Point) / GetEx().ConvertTo(CssUnit2.Point);

                    case CssUnit2.Ch:
                        return value * GetEm().ConvertTo(CssUnit2.Point) / GetCh().ConvertTo(CssUnit2.Point);

                    case CssUnit2.Rem:
                        return value * GetEm().ConvertTo(CssUnit2.Point) / GetRem().ConvertTo(CssUnit2.Point);

                    case CssUnit2.Em:
                        return value;
                }

                break;

            case CssUnit2.Ex:

                switch (toUnits)
                {
                    case CssUnit2.Point:
                        return value * GetEx().ConvertTo(CssUnit2.Point);

                    case CssUnit2.Em:
                        return value * GetEx().ConvertTo(CssUnit2.Point) / GetEm().ConvertTo(CssUnit2.Point);

                    case CssUnit2.Ch:
                        return value * GetEx().ConvertTo(CssUnit2.Point) / GetCh().ConvertTo(CssUnit2.Point);

                    case CssUnit2.Rem:
                        return value * GetEx().ConvertTo(CssUnit2.Point) / GetRem().ConvertTo(CssUnit2.Point);

                    case CssUnit2.Ex:
                        return value;
                }

                break;

            case CssUnit2.Ch:

                switch (toUnits)
                {
                    case CssUnit2.Rem:
                        return value * GetCh().ConvertTo(CssUnit2.Point) / GetRem().ConvertTo(CssUnit2.Point);

                    case CssUnit2.Point:
                        return value * GetCh().ConvertTo(CssUnit2.Point);

                    case CssUnit2.Em:
                        return value * GetCh().ConvertTo(CssUnit2.Point) / GetEm().ConvertTo(CssUnit2.Point);

                    case CssUnit2.Ex:
                        return value * GetCh().ConvertTo(CssUnit2.Point) / GetEx().ConvertTo(CssUnit2.Point);

                    case CssUnit2.Ch:
                        return value;
                }

                break;

            case CssUnit2.Rem:

                switch (toUnits)
                {
                    case CssUnit2.Ch:
                        return value * GetRem().ConvertTo(CssUnit2.Point) / GetCh().ConvertTo(CssUnit2.Point);

                    case CssUnit2.Point:
                        return value * GetRem().ConvertTo(CssUnit2.Point);

                    case CssUnit2.Em:
                        return value * GetRem().ConvertTo(CssUnit2.Point) / GetEm().ConvertTo(CssUnit2.Point);

                    case CssUnit2.Ex:
                        return value * GetRem().ConvertTo(CssUnit2.Point) / GetEx().ConvertTo(CssUnit2.Point);

                    case CssUnit2.Rem:
                        return value;
                }

                break;
        }

        // Reached only when fromUnits or toUnits is outside the five handled units.
        throw new System.ApplicationException(StringDecoder2.GetString(1580494427));
    }

    /// <summary>
    /// Throws when the slot for a relative unit is null; points and any other unit fall through
    /// without a check.
    /// </summary>
    private void EnsureUnitSize(
        CssUnit2 units
        )
    {
        switch (units)
        {
            case CssUnit2.Em:

                if ((Measurement3)GetEm() == null)
                    throw new System.ApplicationException(StringDecoder2.GetString(1580494910));

                break;

            case CssUnit2.Ex:

                if ((Measurement3)GetEx() == null)
                    throw new System.ApplicationException(StringDecoder2.GetString(1580495043));

                break;

            case CssUnit2.Ch:

                if ((Measurement3)GetCh() == null)
                    throw new System.ApplicationException(StringDecoder2.GetString(1580495079));

                break;

            case CssUnit2.Rem:

                if ((Measurement3)GetRem() == null)
                    throw new System.ApplicationException(StringDecoder2.GetString(1580494980));

                break;
        }
    }
}
