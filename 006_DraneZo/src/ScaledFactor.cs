using System;
using System.Linq;
using System.Text;

/// <summary>
/// A percent value.
/// </summary>
internal sealed class ScaledFactor : ColorSpaceBase
{
    /// <summary>
    /// The percent value 
    /// </summary>
    private double factor;
    /// <summary>
    /// The ext ref
    /// </summary>
    private IMeasurable reference;
    /// <summary>
    /// Constructs a ScaledFactor instance with the given value.
    /// </summary>
    /// <param name="value">The number.</param>
    /// <param name="measurable">The ext ref.</param>
    public ScaledFactor(double value, IMeasurable measurable)
    {
        // Stored as a fraction, so 0.25 means 25 percent.
        factor = value;
        reference = measurable;
    }
    /// <summary>
    /// Gets the ext ref.
    /// </summary>
    /// <returns></returns>
    public IMeasurable GetExpression()
    {
        return reference;
    }
    /// <summary>
    /// Gets the value as a percentage.
    /// </summary>
    internal double GetScaledValue()
    {
        // For example, a factor of 0.25 gives 25.
        return factor * 100;
    }
    /// <summary>
    /// Gets a value indicating whether this <see cref="ScaledFactor"/> is static.
    /// </summary>
    /// <value><c>true</c> if static; otherwise, <c>false</c>.</value>
    public override bool IsEnabled()
    {
        // Always false for this type.
        return false;
    }
    /// <summary>
    /// The double value of this percent, evaluated without a context.
    /// </summary>
    /// <returns>the double value of this percent value</returns>
    public override double __n5583cc3375afaf9bb102045e()
    {
        // Passes a null context to the overload below.
        return __n5583cc3375afaf9bb102045e(null);
    }
    /// <summary>
    /// The double value of this percent represent.
    /// </summary>
    /// <param name="context">The EvaluationContext.</param>
    /// <returns></returns>
    public override double __n5583cc3375afaf9bb102045e(LengthValue2 context)
    {
        // The result is the factor times the measured reference, e.g. 0.5 × 15 = 7.5. An
        // EvaluationException gives 0 instead of propagating.
        try
        {
            return factor * reference.Measure(context);
        }
        catch (EvaluationException)
        {
            return 0;
        }
    }
    /// <summary>
    /// Gets the string.
    /// </summary>
    /// <returns></returns>
    public override string DescribeValue()
    {
        return string.Concat(factor * 100, StringTable5.Lookup(-844751658));
    }
    public override int Offset()
    {
        // Truncates toward zero: 7.5 becomes 7 and -7.5 becomes -7.
        return (int)__n5583cc3375afaf9bb102045e();
    }
    public override int Offset(LengthValue2 context)
    {
        return (int)__n5583cc3375afaf9bb102045e(context);
    }
    public override string ToString()
    {
        StringBuilder builder = new StringBuilder(GetType().Name).Append(StringTable5.Lookup(-843832505)).Append(factor).Append(StringTable5.Lookup(-843832504)).Append(reference).Append(']');
        return builder.ToString();
    }
    public override int GetHashCode()
    {
        // Combines as 31 × (31 + hash(factor)) + hash(reference), using the same two fields that
        // Equals compares.
        int num = 0x1f;
        int num2 = 1;
        num2 = (num * num2) + ObjectComparer.emeo(factor);
        num2 = (num * num2) + ObjectComparer.emeo(reference);
        return num2;
    }
    public override bool Equals(object obj)
    {
        if (this == obj)
        {
            return true;
        }
        ScaledFactor num = obj as ScaledFactor;
        if (num == null)
        {
            return false;
        }
        return (ObjectComparer.emen(factor, num.factor) && ObjectComparer.emen(reference, num.reference));
    }
    public override int Count()
    {
        return base.Count();
    }
}
