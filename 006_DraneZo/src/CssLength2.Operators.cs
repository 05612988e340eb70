#pragma warning disable 660, 661

using System;
using System.Runtime.InteropServices;

/// <summary>
///     Represents the length.
/// </summary>
[ComVisible(true)]
[Priority(PriorityLevel.Cm)]
internal sealed partial class CssLength2 : NumericTypeBase
{
    /// <summary>
    /// ThreadStatic gives each thread its own converter, which starts null and is created on first
    /// use by GetConverter, so no locking is needed.
    /// </summary>
    [ThreadStatic] private static UnitConverter3 converterCache;

    private int defaultUnit;

    private static UnitConverter3 GetConverter()
    {
        var ts = converterCache;
        if (ts == null)
        {
            ts = new UnitConverter3();
            var temp = ts;
            converterCache = temp;
        }

        return ts;
    }


    internal void InitializeFrom(UnitConverter4.ChangeArgs builder)
    {
        // The argument must be a UnitState instance; any other ChangeArgs makes this cast throw
        // InvalidCastException.
        defaultUnit = ((UnitState) builder).GetUnit();

        ckuj(builder);
    }

    protected override double ComputeValue(double original, Unit sourceUnit, Unit targetUnit)
    {
        return GetConverter().ConvertWithResolution(original, sourceUnit, defaultUnit, targetUnit);
    }

    public static CssLength2 operator +(CssLength2 a, CssLength2 b)
    {
        var result = CssCalcHelper.Arithmetic.ckup(a, b);
        result = GetConverter().ConvertWithResolution(result, a.egfg().fjby(), a.defaultUnit, a.egfg());
        return new CssLength2(result, a.egfg(), a.defaultUnit);
    }

    public static CssLength2 operator -(CssLength2 a, CssLength2 b)
    {
        var result = CssCalcHelper.Arithmetic.ckuq(a, b);
        result = GetConverter().ConvertWithResolution(result, a.egfg().fjby(), a.defaultUnit, a.egfg());
        // Subtraction is clamped at zero: 2 minus 5 gives -3 after conversion, which becomes 0.
        if (result < 0)
        {
            result = 0;
        }

        return new CssLength2(result, a.egfg(), a.defaultUnit);
    }

    public static bool operator <(CssLength2 a, CssLength2 b)
    {
        return CssCalcHelper.Arithmetic.ckus(a, b);
    }

    public static bool operator >(CssLength2 a, CssLength2 b)
    {
        return CssCalcHelper.Arithmetic.ckuu(a, b);
    }

    public static bool operator <=(CssLength2 a, CssLength2 b)
    {
        return CssCalcHelper.Arithmetic.ckut(a, b);
    }

    public static bool operator >=(CssLength2 a, CssLength2 b)
    {
        return CssCalcHelper.Arithmetic.ckuv(a, b);
    }

    public static bool operator ==(CssLength2 a, CssLength2 b)
    {
        // Two nulls compare equal, and a null left operand against a non-null right one is
        // unequal; otherwise Equals decides.
        if (ReferenceEquals(a, b))
        {
            return true;
        }

        if (ReferenceEquals(a, null))
        {
            return false;
        }

        return a.Equals(b);
    }

    public static bool operator !=(CssLength2 a, CssLength2 b)
    {
        return !(a == b);
    }

    private sealed class UnitState : CssCalcHelper.juj
    {
        private int unit;

        public int GetUnit()
        {
            return unit;
        }

        public void SetUnit(int defaultLengthUnit)
        {
            unit = defaultLengthUnit;
        }
    }
}
