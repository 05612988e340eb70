/*
 * Money amounts are converted between the unit kinds Option01 to Option04 and Option14, with
 * Option14 as the common base. Each of the first four kinds has one stored rate. ApplyChange or
 * the rate setters must supply a unit's rate before that unit can be converted. ConvertValue
 * multiplies by the source unit's rate and divides by the target unit's rate, each expressed in
 * Option14, after EnsureSupported has checked that both rates are present. The + and - operators
 * take a combined value from Quantity2.QuantityOps, treat it as Option14 and convert it back into
 * the left operand's unit.
 */
using System;

/// <summary>
/// Provided for internal purposes only.
/// </summary>
internal sealed partial class Money : ValueFormatter2
{
    #region Private Fields

    /// <summary>
    /// Rate for Option03 units, used as their factor to and from Option14; ApplyChange sets it for
    /// an Option03 operand.
    /// </summary>
    private Amount rateFirst;

    /// <summary>
    /// Rate for Option02 units; ApplyChange sets it for an Option02 operand.
    /// </summary>
    private Amount rateSecond;

    /// <summary>
    /// Rate that ApplyChange sets for both Option01 and Option14 operands; ConvertValue uses it as
    /// the factor for Option01.
    /// </summary>
    private Amount rateThird;

    /// <summary>
    /// Rate for Option04 units; ApplyChange sets it for an Option04 operand.
    /// </summary>
    private Amount rateFourth;

    /// <summary>
    /// Target amount.
    /// </summary>
    private Amount target;

    #endregion

    #region Internal Members

    internal Amount GetRateFirst()
    {
        return this.rateFirst;
    }

    internal void SetRateFirst(Amount value)
    {
        this.rateFirst = value;
    }

    internal Amount GetRateSecond()
    {
        return this.rateSecond;
    }

    internal void SetRateSecond(Amount value)
    {
        this.rateSecond = value;
    }

    internal Amount GetRateThird()
    {
        return this.rateThird;
    }

    internal void SetRateThird(Amount value)
    {
        this.rateThird = value;
    }

    internal Amount GetRateFourth()
    {
        return this.rateFourth;
    }

    internal void SetRateFourth(Amount value)
    {
        this.rateFourth = value;
    }

    /// <summary>
    /// Gets target amount.
    /// </summary>
    private Amount GetTarget()
    {
        return this.target;
    }

    /// <summary>
    /// Sets target amount.
    /// </summary>
    private void SetTarget(Amount value)
    {
        this.target = value;
    }

    /// <summary>
    /// Copy the specified unit.
    /// </summary>
    /// <param name="unit">Value holder.</param>
    internal void ApplyChange(Measurement.ValueHolder unit)
    {
        // The cast throws InvalidCastException unless the holder is the nested Operand type. With
        // a null amount, the target is already null when ArgumentNullException is thrown, and no
        // rate changes.
        var operand = (Operand)unit;
        this.SetTarget(operand.GetAmount());

        if (operand.GetAmount() == null)
            throw new ArgumentNullException(StringDecoder2.GetString(1580340751));

        // The operand's kind picks the rate that receives the amount: Option01 and Option14 go to
        // rateThird, Option02 to rateSecond, Option03 to rateFirst, and Option04 to rateFourth.
        // Any other kind leaves all rates alone, but base initialisation still runs.
        if (TagKind.Option01 == operand.Value()
            || TagKind.Option14 == operand.Value())
            this.SetRateThird(this.GetTarget());
        else if (TagKind.Option02 == operand.Value())
            this.SetRateSecond(this.GetTarget());
        else if (TagKind.Option03 == operand.Value())
            this.SetRateFirst(this.GetTarget());
        else if (TagKind.Option04 == operand.Value())
            this.SetRateFourth(this.GetTarget());

        base.Initialize(unit);
    }

    #endregion

    #region Protected Members

    /// <summary>
    /// A derived class should override it to provide specific conversions.
    /// </summary>
    /// <returns>Converted value.</returns>
    /// <param name="value">Value.</param>
    /// <param name="originalUnit">Original unit.</param>
    /// <param name="targetUnit">Target unit.</param>
    protected override double ConvertValue(
        double value,
        TagKind originalUnit,
        TagKind targetUnit)
    {
        // Equal units return the value before any rate check, so every unit converts to itself,
        // even one with no rate.
        if (originalUnit == targetUnit)
            return value;

        // Both units are checked before any branch, so a missing rate fails with its own
        // ApplicationException instead of a NullReferenceException further down.
        this.EnsureSupported(originalUnit);
        this.EnsureSupported(targetUnit);

        // Each branch multiplies by the source rate in Option14 and divides by the target rate in
        // Option14. For example, if rateThird is worth 2 and rateFirst is worth 4 in Option14,
        // then 10 in Option01 becomes 10 * 2 / 4 = 5 in Option03. Converting to Option14 only
        // multiplies by the source rate.
        if (TagKind.Option01 == originalUnit)
        {
            if (TagKind.Option03 == targetUnit)
                return value * this.GetRateThird().ConvertTo(TagKind.Option14) / this.GetRateFirst().ConvertTo(TagKind.Option14);
            if (TagKind.Option02 == targetUnit)
                return value * this.GetRateThird().ConvertTo(TagKind.Option14) / this.GetRateSecond().ConvertTo(TagKind.Option14);
            if (TagKind.Option04 == targetUnit)
                return value * this.GetRateThird().ConvertTo(TagKind.Option14) / this.GetRateFourth().ConvertTo(TagKind.Option14);
            if (TagKind.Option14 == targetUnit)
                return value * this.GetRateThird().ConvertTo(TagKind.Option14);
        }
        if (TagKind.Option03 == originalUnit)
        {
            if (TagKind.Option01 == targetUnit)
                return value * this.GetRateFirst().ConvertTo(TagKind.Option14) / this.GetRateThird().ConvertTo(TagKind.Option14);
            if (TagKind.Option02 == targetUnit)
                return value * this.GetRateFirst().ConvertTo(TagKind.Option14) / this.GetRateSecond().ConvertTo(TagKind.Option14);
            if (TagKind.Option04 == targetUnit)
                return value * this.GetRateFirst().ConvertTo(TagKind.Option14) / this.GetRateFourth().ConvertTo(TagKind.Option14);
            if (TagKind.Option14 == targetUnit)
                return value * this.GetRateFirst().ConvertTo(TagKind.Option14);
        }
        if (TagKind.Option02 == originalUnit)
        {
            if (TagKind.Option01 == targetUnit)
                return value * this.GetRateSecond().ConvertTo(TagKind.Option14) / this.GetRateThird().ConvertTo(TagKind.Option14);
            if (TagKind.Option03 == targetUnit)
                return value * this.GetRateSecond().ConvertTo(TagKind.Option14) / this.GetRateFirst().ConvertTo(TagKind.Option14);
            if (TagKind.Option04 == targetUnit)
                return value * this.GetRateSecond().ConvertTo(TagKind.Option14) / this.GetRateFourth().ConvertTo(TagKind.Option14);
            if (TagKind.Option14 == targetUnit)
                return value * this.GetRateSecond().ConvertTo(TagKind.Option14);
        }
        if (TagKind.Option04 == originalUnit)
        {
            if (TagKind.Option01 == targetUnit)
                return value * this.GetRateFourth().ConvertTo(TagKind.Option14) / this.GetRateThird().ConvertTo(TagKind.Option14);
            if (TagKind.Option03 == targetUnit)
                return value * this.GetRateFourth().ConvertTo(TagKind.Option14) / this.GetRateFirst().ConvertTo(TagKind.Option14);
            if (TagKind.Option02 == targetUnit)
                return value * this.GetRateFourth().ConvertTo(TagKind.Option14) / this.GetRateSecond().ConvertTo(TagKind.Option14);
            if (TagKind.Option14 == targetUnit)
                return value * this.GetRateFourth().ConvertTo(TagKind.Option14);
        }
        // From Option14 the value is only divided by the target rate. For example, 5 with
        // rateFirst worth 4 gives 1.25 in Option03.
        if (TagKind.Option14 == originalUnit)
        {
            if (TagKind.Option01 == targetUnit)
                return value / this.GetRateThird().ConvertTo(TagKind.Option14);
            if (TagKind.Option03 == targetUnit)
                return value / this.GetRateFirst().ConvertTo(TagKind.Option14);
            if (TagKind.Option02 == targetUnit)
                return value / this.GetRateSecond().ConvertTo(TagKind.Option14);
            if (TagKind.Option04 == targetUnit)
                return value / this.GetRateFourth().ConvertTo(TagKind.Option14);
        }

        // Reached for any pair that involves a kind other than Option01, Option02, Option03,
        // Option04 and Option14.
        throw new ApplicationException(StringDecoder2.GetString(1580494427));
    }

    /// <summary>
    /// Determines whether the specified type is supported by the instance state.
    /// </summary>
    /// <param name="type">Unit type.</param>
    private void EnsureSupported(TagKind type)
    {
        // Each of Option01 to Option04 needs the rate that ConvertValue uses for it. Option14 has
        // no rate of its own and passes here, and other kinds also pass here but fail later in
        // ConvertValue.
        if (
        TagKind.Option01 == type
        && this.GetRateThird() == null)
            throw new ApplicationException(StringDecoder2.GetString(1580494910));
        if (
        TagKind.Option02 == type
        && this.GetRateSecond() == null)
            throw new ApplicationException(StringDecoder2.GetString(1580495043));
        if (
        TagKind.Option03 == type
        && this.GetRateFirst() == null)
            throw new ApplicationException(StringDecoder2.GetString(1580495079));
        if (
        TagKind.Option04 == type
        && this.GetRateFourth() == null)
            throw new ApplicationException(StringDecoder2.GetString(1580494980));
    }

    #endregion

    #region Operators

    /// <summary>
    /// The result takes a's unit and target, and the combined value is converted from Option14 with
    /// a's rates.
    /// </summary>
    public static Money operator +(Money a, Money b)
    {
        var dot = Quantity2.QuantityOps.Add(a, b);
        dot = a.ConvertValue(dot, TagKind.Option14, a.Token());
        return new Money(a.Token(), dot, a.GetTarget());
    }

    public static Money operator -(Money a, Money b)
    {
        var dot = Quantity2.QuantityOps.Subtract(a, b);
        // A negative difference is clamped to zero before conversion, so subtraction never gives a
        // negative amount.
        if (dot < 0)
            dot = 0;
        dot = a.ConvertValue(dot, TagKind.Option14, a.Token());
        return new Money(a.Token(), dot, a.GetTarget());
    }

    public static bool operator <(Money a, Money b)
    {
        return Quantity2.QuantityOps.Less(a, b);
    }

    public static bool operator >(Money a, Money b)
    {
        return Quantity2.QuantityOps.Greater(a, b);
    }

    public static bool operator <=(Money a, Money b)
    {
        return Quantity2.QuantityOps.LessOrEqual(a, b);
    }

    public static bool operator >=(Money a, Money b)
    {
        return Quantity2.QuantityOps.GreaterOrEqual(a, b);
    }

    /// <summary>
    /// Reference equality covers two nulls and the same object. A null left side with a non-null
    /// right side is unequal, and otherwise Equals decides.
    /// </summary>
    public static bool operator ==(Money a, Money b)
    {
        if (object.ReferenceEquals(a, b))
            return true;
        if (((object)a) == null)
            return false;
        return a.Equals(b);
    }

    public static bool operator !=(Money a, Money b)
    {
        return !(a == b);
    }

    #endregion

    /// <summary>
    /// Provided for internal purposes only.
    /// </summary>
    private sealed class Operand : Quantity2.QuantityBuilder
    {
        #region Private Fields

        /// <summary>
        /// The target amount.
        /// </summary>
        private Amount amount;

        #endregion

        #region Internal Members

        /// <summary>
        /// Gets the target amount.
        /// </summary>
        public Amount GetAmount()
        {
            // ApplyChange reads this amount and throws if it is null.
            return this.amount;
        }

        /// <summary>
        /// Sets the target amount.
        /// </summary>
        public void SetAmount(Amount value)
        {
            this.amount = value;
        }

        #endregion
    }
}
