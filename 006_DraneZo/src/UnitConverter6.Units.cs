internal sealed partial class UnitConverter6 : NumericTypeBase
{
    /// <summary>
    /// Reference length for Ex. ConvertAmount treats its px value as the size of one ex, and
    /// ApplyChange sets it.
    /// </summary>
    private CssLength2 firstUnit;
    /// <summary>
    /// Reference length for Ch, used the same way as firstUnit.
    /// </summary>
    private CssLength2 secondUnit;
    /// <summary>
    /// Reference length for Em. ApplyChange also writes it for Px changes.
    /// </summary>
    private CssLength2 baseUnit;
    /// <summary>
    /// Reference length for Rem, used the same way as firstUnit.
    /// </summary>
    private CssLength2 thirdUnit;
    /// <summary>
    /// The last length passed through ApplyChange. The operators copy it into each new result.
    /// </summary>
    private CssLength2 currentLength;
    internal CssLength2 GetFirstUnit()
    {
        return firstUnit;
    }
    internal void SetFirstUnit(CssLength2 value)
    {
        firstUnit = value;
    }
    internal CssLength2 GetSecondUnit()
    {
        return secondUnit;
    }
    internal void SetSecondUnit(CssLength2 value)
    {
        secondUnit = value;
    }
    internal CssLength2 GetBaseUnit()
    {
        return baseUnit;
    }
    internal void SetBaseUnit(CssLength2 value)
    {
        baseUnit = value;
    }
    internal CssLength2 GetThirdUnit()
    {
        return thirdUnit;
    }
    internal void SetThirdUnit(CssLength2 value)
    {
        thirdUnit = value;
    }
    private CssLength2 GetCurrentLength()
    {
        return currentLength;
    }
    private void SetCurrentLength(CssLength2 value)
    {
        currentLength = value;
    }
    internal void ApplyChange(UnitConverter4.ChangeArgs change)
    {
        // change must actually be an ArgumentHolder; any other ChangeArgs makes this cast throw.
        UnitConverter6.ArgumentHolder holder = (UnitConverter6.ArgumentHolder)(object)change;
        // The length is stored before the null check, so a null argument leaves currentLength null
        // when the exception is thrown.
        SetCurrentLength(holder.GetArgValue());
        if (holder.GetArgValue() == null) { throw new System.ArgumentNullException(StringTable5.Lookup(-844912052)); }
        // Px fills the same slot as Em. Any other unit leaves all four reference slots untouched
        // but still reaches ApplyBaseChange.
        if (Unit.Em == holder.GetUnit() || Unit.Px == holder.GetUnit()) { SetBaseUnit(GetCurrentLength()); }
        else if (Unit.Ch == holder.GetUnit()) { SetSecondUnit(GetCurrentLength()); }
        else if (Unit.Ex == holder.GetUnit()) { SetFirstUnit(GetCurrentLength()); }
        else if (Unit.Rem == holder.GetUnit()) { SetThirdUnit(GetCurrentLength()); }
        // Runs after the slot update, whichever branch matched.
        ApplyBaseChange(change);
    }
    protected override double ConvertAmount(double value, Unit from, Unit to)
    {
        // Returns early for the same unit, before EnsureDefined, so it succeeds even when that
        // unit's reference length is unset.
        if (from == to) { return value; }
        // Both ends are checked before any division. Px has no reference slot and always passes.
        EnsureDefined(from);
        EnsureDefined(to);
        // Every branch converts through px: it multiplies by the source unit's px size and divides
        // by the target's. For example, with baseUnit 16px and firstUnit 8px, 2em to ex gives 2 *
        // 16 / 8 = 4. A zero reference in the divisor gives infinity or NaN, not an exception.
        if (Unit.Em == from)
        {
            if (Unit.Ex == to) { return value * GetBaseUnit().GetValue(Unit.Px) / GetFirstUnit().GetValue(Unit.Px); }
            else if (Unit.Ch == to) { return value * GetBaseUnit().GetValue(Unit.Px) / GetSecondUnit().GetValue(Unit.Px); }
            else if (Unit.Rem == to) { return value * GetBaseUnit().GetValue(Unit.Px) / GetThirdUnit().GetValue(Unit.Px); }
            else if (Unit.Px == to) { return value * GetBaseUnit().GetValue(Unit.Px); }
        }
        if (Unit.Ex == from)
        {
            if (Unit.Em == to) { return value * GetFirstUnit().GetValue(Unit.Px) / GetBaseUnit().GetValue(Unit.Px); }
            else if (Unit.Ch == to) { return value * GetFirstUnit().GetValue(Unit.Px) / GetSecondUnit().GetValue(Unit.Px); }
            else if (Unit.Rem == to) { return value * GetFirstUnit().GetValue(Unit.Px) / GetThirdUnit().GetValue(Unit.Px); }
            else if (Unit.Px == to) { return value * GetFirstUnit().GetValue(Unit.Px); }
        }
        if (Unit.Ch == from)
        {
            if (Unit.Em == to) { return value * GetSecondUnit().GetValue(Unit.Px) / GetBaseUnit().GetValue(Unit.Px); }
            else if (Unit.Ex == to) { return value * GetSecondUnit().GetValue(Unit.Px) / GetFirstUnit().GetValue(Unit.Px); }
            else if (Unit.Rem == to) { return value * GetSecondUnit().GetValue(Unit.Px) / GetThirdUnit().GetValue(Unit.Px); }
            else if (Unit.Px == to) { return value * GetSecondUnit().GetValue(Unit.Px); }
        }
        if (Unit.Rem == from)
        {
            if (Unit.Em == to) { return value * GetThirdUnit().GetValue(Unit.Px) / GetBaseUnit().GetValue(Unit.Px); }
            else if (Unit.Ex == to) { return value * GetThirdUnit().GetValue(Unit.Px) / GetFirstUnit().GetValue(Unit.Px); }
            else if (Unit.Ch == to) { return value * GetThirdUnit().GetValue(Unit.Px) / GetSecondUnit().GetValue(Unit.Px); }
            else if (Unit.Px == to) { return value * GetThirdUnit().GetValue(Unit.Px); }
        }
        // Px is the common base, so these branches only divide. For example, 24px to em with
        // baseUnit 16px gives 1.5.
        if (Unit.Px == from)
        {
            if (Unit.Em == to) { return value / GetBaseUnit().GetValue(Unit.Px); }
            else if (Unit.Ex == to) { return value / GetFirstUnit().GetValue(Unit.Px); }
            else if (Unit.Ch == to) { return value / GetSecondUnit().GetValue(Unit.Px); }
            else if (Unit.Rem == to) { return value / GetThirdUnit().GetValue(Unit.Px); }
        }
        // Reached only when either unit is outside Em, Ex, Ch, Rem and Px, because every distinct
        // pair of those five has a branch above.
        throw new System.ApplicationException(StringTable5.Lookup(-844775142));
    }
    /// <summary>
    /// Throws a separate message for each missing reference. Px and any unit not listed here never
    /// throw.
    /// </summary>
    private void EnsureDefined(Unit unit)
    {
        if (Unit.Em == unit && GetBaseUnit() == null) { throw new System.ApplicationException(StringTable5.Lookup(-844772355)); }
        if (Unit.Ch == unit && GetSecondUnit() == null) { throw new System.ApplicationException(StringTable5.Lookup(-844772462)); }
        if (Unit.Ex == unit && GetFirstUnit() == null) { throw new System.ApplicationException(StringTable5.Lookup(-844772426)); }
        if (Unit.Rem == unit && GetThirdUnit() == null) { throw new System.ApplicationException(StringTable5.Lookup(-844770217)); }
    }
    /// <summary>
    /// The result takes a's unit and a's current length; b's unit only affects the helper's sum.
    /// For example, with a in em and a baseUnit of 16px, a helper sum of 32px becomes 2em.
    /// </summary>
    public static UnitConverter6 operator +(UnitConverter6 a, UnitConverter6 b)
    {
        double c = CssCalcHelper.Arithmetic.Add(a, b);
        c = a.ConvertAmount(c, Unit.Px, a.GetUnitType());
        return new UnitConverter6(a.GetUnitType(), c, a.GetCurrentLength());
    }
    public static UnitConverter6 operator -(UnitConverter6 a, UnitConverter6 b)
    {
        double c = CssCalcHelper.Arithmetic.Subtract(a, b);
        // Negative differences are clamped before conversion, so 10px - 20px gives 0 in a's unit.
        if (c < 0d) { c = 0d; }
        c = a.ConvertAmount(c, Unit.Px, a.GetUnitType());
        return new UnitConverter6(a.GetUnitType(), c, a.GetCurrentLength());
    }
    /// <summary>
    /// The four comparisons delegate straight to the helper, with no conversion here.
    /// </summary>
    public static bool operator <(UnitConverter6 a, UnitConverter6 b)
    {
        return CssCalcHelper.Arithmetic.LessThan(a, b);
    }
    public static bool operator >(UnitConverter6 a, UnitConverter6 b)
    {
        return CssCalcHelper.Arithmetic.GreaterThan(a, b);
    }
    public static bool operator <=(UnitConverter6 a, UnitConverter6 b)
    {
        return CssCalcHelper.Arithmetic.LessOrEqual(a, b);
    }
    public static bool operator >=(UnitConverter6 a, UnitConverter6 b)
    {
        return CssCalcHelper.Arithmetic.GreaterOrEqual(a, b);
    }
    public static bool operator ==(UnitConverter6 a, UnitConverter6 b)
    {
        // Same reference, including both null, is equal. A null left operand against a non-null
        // right is unequal. A non-null left goes to Equals even when the right side is null.
        if ((object)a == (object)b) { return true; }
        if ((object)a == null) { return false; }
        return a.Equals((UnitConverter4)b);
    }
    public static bool operator !=(UnitConverter6 a, UnitConverter6 b)
    {
        return !(a == b);
    }
    /// <summary>
    /// Change argument carrying a new reference length. ApplyChange reads that length here and
    /// reads the unit through the inherited operand.
    /// </summary>
    private sealed class ArgumentHolder : CssCalcHelper.Operand
    {
        private CssLength2 argValue;
        public CssLength2 GetArgValue()
        {
            return argValue;
        }
        public void SetArgValue(CssLength2 value)
        {
            argValue = value;
        }
    }
}
