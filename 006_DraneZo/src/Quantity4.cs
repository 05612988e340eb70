/*
 * A measured value with a unit. Conversion between units goes through one shared static converter,
 * and all arithmetic and comparisons are handed to Quantity2.QuantityOps.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scope(ElementKind.Global)]
internal sealed class Quantity4 : ValueFormatter2
{
    /// <summary>
    /// Shared by every instance and every operator, so it must not keep per-value state.
    /// </summary>
    private static readonly UnitConverter3 converter = new UnitConverter3();

    internal Quantity4(double value, TagKind unit) : base(value, unit)
    {
        // Initialises the value from its own source data straight after the base constructor has
        // stored the value and unit.
        this.ApplyState(this.GetSourceData());
    }

    internal void ApplyState(Measurement.ValueHolder state)
    {
        this.Initialize(state);
    }

    protected override double ConvertValue(double value, TagKind from, TagKind to)
    {
        return converter.Combine(value, from, to);
    }

    public static Quantity4 operator +(Quantity4 a, Quantity4 b)
    {
        double value = Quantity2.QuantityOps.Add(a, b);
        // The combined value is converted from the parent of a's unit into a's unit. A sum or
        // difference therefore always carries a's unit, whatever b's unit is.
        value = converter.Combine(value, a.Token().GetParent(), a.Token());
        return new Quantity4(value, a.Token());
    }

    public static Quantity4 operator -(Quantity4 a, Quantity4 b)
    {
        double value = Quantity2.QuantityOps.Subtract(a, b);
        value = converter.Combine(value, a.Token().GetParent(), a.Token());
        return new Quantity4(value, a.Token());
    }

    public static bool operator <(Quantity4 a, Quantity4 b)
    {
        return Quantity2.QuantityOps.Less(a, b);
    }

    public static bool operator >(Quantity4 a, Quantity4 b)
    {
        return Quantity2.QuantityOps.Greater(a, b);
    }

    public static bool operator <=(Quantity4 a, Quantity4 b)
    {
        return Quantity2.QuantityOps.LessOrEqual(a, b);
    }

    public static bool operator >=(Quantity4 a, Quantity4 b)
    {
        return Quantity2.QuantityOps.GreaterOrEqual(a, b);
    }

    /// <summary>
    /// Same reference, including both null, gives true. A null a gives false. A null b with a
    /// non-null a goes to Equals as a Measurement.
    /// </summary>
    public static bool operator ==(Quantity4 a, Quantity4 b)
    {
        if (ReferenceEquals(a, b))
        {
            return true;
        }

        if (a is null)
        {
            return false;
        }

        return a.Equals((Measurement)b);
    }

    public static bool operator !=(Quantity4 a, Quantity4 b)
    {
        return !(a == b);
    }
}
