/// <summary>
/// Quantity value whose unit conversions go through one shared DimensionConverter, with implicit
/// conversion from double and float and operators for arithmetic, ordering and equality. Addition
/// and subtraction compute the raw result with the Quantity2 helpers. The result is then converted
/// from the parent of the left operand's token to that token and returned in the left operand's
/// unit. Comparisons delegate to the same helpers.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ScopeAttribute(ElementKind.Value)]
internal sealed class Quantity3 : ValueFormatter2
{
    internal Quantity3(double value, TagKind s) : base(value, s)
    {
        Initialize3(GetSourceData());
    }

    private static readonly DimensionConverter Converter = new DimensionConverter();

    internal void Initialize3(Measurement.ValueHolder holder) => Initialize(holder);

    protected override double ConvertValue(double value, TagKind s, TagKind t) => Converter.Combine(value, s, t);

    public static implicit operator Quantity3(double val) => Measurement.CreateFivFirst(val);
    public static implicit operator Quantity3(float val) => Measurement.CreateFivFirst(val);

    public static Quantity3 operator +(Quantity3 val1, Quantity3 val2)
    {
        double d = Quantity2.QuantityOps.Add(val1, val2);
        d = Converter.Combine(d, val1.Token().GetParent(), val1.Token());
        return new Quantity3(d, val1.Token());
    }

    public static Quantity3 operator -(Quantity3 val1, Quantity3 val2)
    {
        double d = Quantity2.QuantityOps.Subtract(val1, val2);
        d = Converter.Combine(d, val1.Token().GetParent(), val1.Token());
        return new Quantity3(d, val1.Token());
    }

    public static bool operator <(Quantity3 val1, Quantity3 val2) => Quantity2.QuantityOps.Less(val1, val2);
    public static bool operator >(Quantity3 val1, Quantity3 val2) => Quantity2.QuantityOps.Greater(val1, val2);
    public static bool operator <=(Quantity3 val1, Quantity3 val2) => Quantity2.QuantityOps.LessOrEqual(val1, val2);
    public static bool operator >=(Quantity3 val1, Quantity3 val2) => Quantity2.QuantityOps.GreaterOrEqual(val1, val2);
    public static bool operator ==(Quantity3 val1, Quantity3 val2)
    {
        // Two null operands are equal through this reference check. A null left operand against a
        // non-null right one gives false, while a null right operand is passed on to Equals.
        if (ReferenceEquals(val1, val2))
            return true;
        if (val1 is null)
            return false;
        return val1.Equals((Measurement)val2);
    }
    public static bool operator !=(Quantity3 val1, Quantity3 val2) => !(val1 == val2);
}
