/*
 * Wraps a double as a numeric script value tied to an owner and exposes it boxed, as a double, and
 * as invariant-culture text. Its finite check follows the rule in IsFiniteValue.
 */
using System;
using System.Globalization;

[Serializable]
internal sealed class DoubleConstant : NumericValueBase
{
    private double m_Value;

    public DoubleConstant(double value, ScriptValue owner)
        : base(owner)
    {
        m_Value = value;
    }

    public DoubleConstant(int value, ScriptValue owner)
        : base(owner)
    {
        m_Value = value;
    }

    public override object GetBoxedValue()
    {
        return m_Value;
    }

    /// <summary>
    /// Returns false for zero and for NaN, and true for every other value.
    /// </summary>
    public static bool IsFiniteValue(double value)
    {
        if (value == 0d)
        {
            return false;
        }
        return !double.IsNaN(value);
    }

    public override bool HasFiniteValue()
    {
        return IsFiniteValue(m_Value);
    }

    public override double GetDoubleValue()
    {
        return m_Value;
    }

    public override string ToString()
    {
        // The invariant culture keeps the decimal point fixed, so 1.5 prints as "1.5" even under a
        // culture that uses a comma.
        return m_Value.ToString(CultureInfo.InvariantCulture);
    }

    public override object GetValue()
    {
        return m_Value;
    }

    public override string GetFormatName()
    {
        return StringTable5.Lookup(-844929189);
    }

    public override string GetDisplayName()
    {
        return StringTable5.Lookup(-844951495);
    }
}
