/*
 * Represents a length in em, ex, ch, rem or pt and converts between those units. Each unit has its
 * own qix metric, which is queried for its size in Pt. A conversion multiplies by the source
 * unit's metric and divides by the target unit's metric, so every pair passes through points. Pt
 * uses no metric of its own and shares the em slot in the constructor. The constructor fills only
 * the slot for its own unit, so converting to another relative unit needs that unit's metric set
 * through its setter first.
 */
using System;

internal sealed class RelativeLength : jfe
{
    private qix chMetric;

    private qix exMetric;

    private qix emMetric;

    private qix remMetric;

    public RelativeLength(LengthUnit2 unit, double value, qix metric)
        : base(unit)
    {
        // A null metric fails here, before any slot or value is stored.
        if (metric == null)
        {
            throw new ArgumentNullException(StringTable.bcuv(516046935));
        }
        switch (unit)
        {
            // Pt deliberately falls into the em slot, which is the metric later used to turn
            // points into em.
            case LengthUnit2.Em:
            case LengthUnit2.Pt:
                SetEmMetric(metric);
                break;
            case LengthUnit2.Ex:
                SetExMetric(metric);
                break;
            case LengthUnit2.Ch:
                SetChMetric(metric);
                break;
            case LengthUnit2.Rem:
                SetRemMetric(metric);
                break;
            // Units outside these five throw here, so the value is never handed to the base for
            // them.
            default:
                throw new ArgumentOutOfRangeException(StringTable.bcuv(516046940), unit, null);
        }
        __nb386d2e645b2054b5b569461(value);
    }

    public qix GetChMetric()
    {
        return chMetric;
    }

    public void SetChMetric(qix value)
    {
        chMetric = value;
    }

    public qix GetExMetric()
    {
        return exMetric;
    }

    public void SetExMetric(qix value)
    {
        exMetric = value;
    }

    public qix GetEmMetric()
    {
        return emMetric;
    }

    public void SetEmMetric(qix value)
    {
        emMetric = value;
    }

    public qix GetRemMetric()
    {
        return remMetric;
    }

    public void SetRemMetric(qix value)
    {
        remMetric = value;
    }

    protected override UnitType GetRelativeKind()
    {
        return UnitType.FontRelative;
    }

    protected override int GetScale()
    {
        return 1000;
    }

    protected override LengthUnit2 GetDefaultUnit()
    {
        return LengthUnit2.Pt;
    }

    /// <summary>
    /// Accepts exactly the five units the constructor handles.
    /// </summary>
    public override bool __neb214f892f2eefe601cc58c8(LengthUnit2 unit)
    {
        if (unit != LengthUnit2.Em && unit != LengthUnit2.Ch && unit != LengthUnit2.Rem && unit != LengthUnit2.Ex)
        {
            return unit == LengthUnit2.Pt;
        }
        return true;
    }

    protected override double ConvertLength(LengthUnit2 fromUnit, LengthUnit2 toUnit, double value)
    {
        // Equal units return early without any metric check, so Pt to Pt or em to em works even if
        // a metric is missing.
        if (fromUnit == toUnit)
        {
            return value;
        }
        // Both units are checked first, so a missing metric raises a descriptive
        // ApplicationException rather than a null dereference inside the arithmetic.
        EnsureMetric(fromUnit);
        EnsureMetric(toUnit);
        switch (fromUnit)
        {
            case LengthUnit2.Em:
                switch (toUnit)
                {
                    case LengthUnit2.Ch:
                        // With an em metric of 12 pt and a ch metric of 6 pt, 2 em becomes 2 * 12
                        // / 6 = 4 ch. A target metric of 0 pt gives Infinity, or NaN for a value
                        // of 0, because double division does not throw.
                        return value * GetEmMetric().__n584f87e2c976927927d6de9d(LengthUnit2.Pt) / GetChMetric().__n584f87e2c976927927d6de9d(LengthUnit2.Pt);
                    case LengthUnit2.Ex:
                        return value * GetEmMetric().__n584f87e2c976927927d6de9d(LengthUnit2.Pt) / GetExMetric().__n584f87e2c976927927d6de9d(LengthUnit2.Pt);
                    case LengthUnit2.Rem:
                        return value * GetEmMetric().__n584f87e2c976927927d6de9d(LengthUnit2.Pt) / GetRemMetric().__n584f87e2c976927927d6de9d(LengthUnit2.Pt);
                    case LengthUnit2.Pt:
                        // Converting to points only multiplies: 2 em with a 12 pt em metric gives
                        // 24 pt.
                        return value * GetEmMetric().__n584f87e2c976927927d6de9d(LengthUnit2.Pt);
                }
                break;
            case LengthUnit2.Ch:
                switch (toUnit)
                {
                    case LengthUnit2.Em:
                        return value * GetChMetric().__n584f87e2c976927927d6de9d(LengthUnit2.Pt) / GetEmMetric().__n584f87e2c976927927d6de9d(LengthUnit2.Pt);
                    case LengthUnit2.Ex:
                        return value * GetChMetric().__n584f87e2c976927927d6de9d(LengthUnit2.Pt) / GetExMetric().__n584f87e2c976927927d6de9d(LengthUnit2.Pt);
                    case LengthUnit2.Rem:
                        return value * GetChMetric().__n584f87e2c976927927d6de9d(LengthUnit2.Pt) / GetRemMetric().__n584f87e2c976927927d6de9d(LengthUnit2.Pt);
                    case LengthUnit2.Pt:
                        return value * GetChMetric().__n584f87e2c976927927d6de9d(LengthUnit2.Pt);
                }
                break;
            case LengthUnit2.Ex:
                switch (toUnit)
                {
                    case LengthUnit2.Em:
                        return value * GetExMetric().__n584f87e2c976927927d6de9d(LengthUnit2.Pt) / GetEmMetric().__n584f87e2c976927927d6de9d(LengthUnit2.Pt);
                    case LengthUnit2.Ch:
                        return value * GetExMetric().__n584f87e2c976927927d6de9d(LengthUnit2.Pt) / GetChMetric().__n584f87e2c976927927d6de9d(LengthUnit2.Pt);
                    case LengthUnit2.Rem:
                        return value * GetExMetric().__n584f87e2c976927927d6de9d(LengthUnit2.Pt) / GetRemMetric().__n584f87e2c976927927d6de9d(LengthUnit2.Pt);
                    case LengthUnit2.Pt:
                        return value * GetExMetric().__n584f87e2c976927927d6de9d(LengthUnit2.Pt);
                }
                break;
            case LengthUnit2.Rem:
                switch (toUnit)
                {
                    case LengthUnit2.Em:
                        return value * GetRemMetric().__n584f87e2c976927927d6de9d(LengthUnit2.Pt) / GetEmMetric().__n584f87e2c976927927d6de9d(LengthUnit2.Pt);
                    case LengthUnit2.Ch:
                        return value * GetRemMetric().__n584f87e2c976927927d6de9d(LengthUnit2.Pt) / GetChMetric().__n584f87e2c976927927d6de9d(LengthUnit2.Pt);
                    case LengthUnit2.Ex:
                        return value * GetRemMetric().__n584f87e2c976927927d6de9d(LengthUnit2.Pt) / GetExMetric().__n584f87e2c976927927d6de9d(LengthUnit2.Pt);
                    case LengthUnit2.Pt:
                        return value * GetRemMetric().__n584f87e2c976927927d6de9d(LengthUnit2.Pt);
                }
                break;
            case LengthUnit2.Pt:
                switch (toUnit)
                {
                    case LengthUnit2.Em:
                        // Converting from points only divides: 24 pt with a 12 pt em metric gives
                        // 2 em.
                        return value / GetEmMetric().__n584f87e2c976927927d6de9d(LengthUnit2.Pt);
                    case LengthUnit2.Ch:
                        return value / GetChMetric().__n584f87e2c976927927d6de9d(LengthUnit2.Pt);
                    case LengthUnit2.Ex:
                        return value / GetExMetric().__n584f87e2c976927927d6de9d(LengthUnit2.Pt);
                    case LengthUnit2.Rem:
                        return value / GetRemMetric().__n584f87e2c976927927d6de9d(LengthUnit2.Pt);
                }
                break;
        }
        // Reached only when one unit lies outside the five handled cases; EnsureMetric ignores
        // such units, so this throw is what rejects them.
        throw new ApplicationException(StringTable.bcuv(516049422));
    }

    /// <summary>
    /// Pt has no case here, so it always passes; the other four units require their own metric to
    /// be set.
    /// </summary>
    private void EnsureMetric(LengthUnit2 unit)
    {
        switch (unit)
        {
            case LengthUnit2.Em:
                if (GetEmMetric() == null)
                {
                    throw new ApplicationException(StringTable.bcuv(516047009));
                }
                break;
            case LengthUnit2.Ex:
                if (GetExMetric() == null)
                {
                    throw new ApplicationException(StringTable.bcuv(516046982));
                }
                break;
            case LengthUnit2.Ch:
                if (GetChMetric() == null)
                {
                    throw new ApplicationException(StringTable.bcuv(516047002));
                }
                break;
            case LengthUnit2.Rem:
                if (GetRemMetric() == null)
                {
                    throw new ApplicationException(StringTable.bcuv(516047099));
                }
                break;
        }
    }
}
