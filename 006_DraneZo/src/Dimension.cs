/*
 * Integer-valued quantity that delegates unit conversion to one shared KindMatcher and defines
 * arithmetic, ordering and equality against Dimension and Quantity5 values. Sums and differences
 * come from Quantity2.QuantityOps. They are converted from the parent of the left operand's token
 * to that token, then truncated to int for the new Dimension. Comparisons go straight to
 * QuantityOps without conversion.
 */
using System;

internal sealed partial class Dimension : Quantity2
{
    /// <summary>
    /// Static, so every instance and every operator below uses this one matcher.
    /// </summary>
    private static readonly KindMatcher matcher = new KindMatcher();

    internal void LoadFrom(Measurement.ValueHolder value)
    {
        Initialize(value);
    }

    protected override double ConvertValue(double value, TagKind source, TagKind target)
    {
        return matcher.Combine(value, source, target);
    }

    public int GetInt()
    {
        // The cast truncates toward zero, so 2.9 becomes 2 and -2.9 becomes -2.
        return (int)GetAmount();
    }

    public static Dimension operator +(Dimension left, Dimension right)
    {
        // The result is expressed relative to the left operand, and conversion runs before the int
        // cast, so only the final value is truncated; a converted 10.7 becomes 10.
        double result = Quantity2.QuantityOps.Add(left, right);
        result = matcher.Combine(result, left.Token().GetParent(), left.Token());
        return new Dimension((int)result);
    }

    public static Dimension operator +(Dimension left, Quantity5 right)
    {
        double result = Quantity2.QuantityOps.Add(left, right);
        result = matcher.Combine(result, left.Token().GetParent(), left.Token());
        return new Dimension((int)result);
    }

    public static Dimension operator -(Dimension left, Dimension right)
    {
        double result = Quantity2.QuantityOps.Subtract(left, right);
        result = matcher.Combine(result, left.Token().GetParent(), left.Token());
        return new Dimension((int)result);
    }

    public static Dimension operator -(Dimension left, Quantity5 right)
    {
        double result = Quantity2.QuantityOps.Subtract(left, right);
        result = matcher.Combine(result, left.Token().GetParent(), left.Token());
        return new Dimension((int)result);
    }

    public static bool operator <(Dimension left, Dimension right)
    {
        return Quantity2.QuantityOps.Less(left, right);
    }

    public static bool operator <(Dimension left, Quantity5 right)
    {
        return Quantity2.QuantityOps.Less(left, right);
    }

    public static bool operator >(Dimension left, Dimension right)
    {
        return Quantity2.QuantityOps.Greater(left, right);
    }

    public static bool operator >(Dimension left, Quantity5 right)
    {
        return Quantity2.QuantityOps.Greater(left, right);
    }

    public static bool operator <=(Dimension left, Dimension right)
    {
        return Quantity2.QuantityOps.LessOrEqual(left, right);
    }

    public static bool operator <=(Dimension left, Quantity5 right)
    {
        return Quantity2.QuantityOps.LessOrEqual(left, right);
    }

    public static bool operator >=(Dimension left, Dimension right)
    {
        return Quantity2.QuantityOps.GreaterOrEqual(left, right);
    }

    public static bool operator >=(Dimension left, Quantity5 right)
    {
        return Quantity2.QuantityOps.GreaterOrEqual(left, right);
    }

    public static bool operator ==(Dimension left, Dimension right)
    {
        // The same reference, including both null, is equal, and a null left against a non-null
        // right is unequal; otherwise Equals decides.
        if ((object)left == (object)right)
        {
            return true;
        }

        if ((object)left == null)
        {
            return false;
        }

        return left.Equals(right);
    }

    public static bool operator ==(Dimension left, Quantity5 right)
    {
        // Both null is equal and a null left alone is unequal; a non-null left defers to Equals
        // even when right is null.
        if ((object)left == null && (object)right == null)
        {
            return true;
        }

        if ((object)left == null)
        {
            return false;
        }

        return left.Equals(right);
    }

    public static bool operator !=(Dimension left, Dimension right)
    {
        // Inequality is always the negation of the matching == overload.
        return !(left == right);
    }

    public static bool operator !=(Dimension left, Quantity5 right)
    {
        return !(left == right);
    }
}
