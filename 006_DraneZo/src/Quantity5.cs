internal sealed partial class Quantity5 : Quantity2 {
    /// <summary>
    /// Gives Quantity5 arithmetic, comparison and equality operators against another Quantity5 or a
    /// Dimension, all delegating to Quantity2.QuantityOps. Sums and differences pass through the
    /// one shared KindMatcher, which ConvertValue also uses, before a new Quantity5 wraps them.
    /// </summary>
    private static readonly KindMatcher matcher = new KindMatcher();

    internal void ApplyState(Measurement.ValueHolder a) => Initialize(a);

    protected override double ConvertValue(double a, TagKind b, TagKind c) => matcher.Combine(a, b, c);

    public static Quantity5 operator +(Quantity5 a, Quantity5 b) {
        double result = Quantity2.QuantityOps.Add(a, b);
        // The result is combined using only the left operand's token and its parent, so the right
        // operand's token does not affect it.
        result = matcher.Combine(result, a.Token().GetParent(), a.Token());
        return new Quantity5(result);
    }

    public static Quantity5 operator +(Quantity5 a, Dimension b) {
        double result = Quantity2.QuantityOps.Add(a, b);
        result = matcher.Combine(result, a.Token().GetParent(), a.Token());
        return new Quantity5(result);
    }

    /// <summary>
    /// Like addition, the difference keeps its full double value. For example, 2.7 −
    /// 1.0 gives 1.7, and −0.5 stays −0.5.
    /// </summary>
    public static Quantity5 operator -(Quantity5 a, Quantity5 b) {
        double result = Quantity2.QuantityOps.Subtract(a, b);
        result = matcher.Combine(result, a.Token().GetParent(), a.Token());
        return new Quantity5(result);
    }

    public static Quantity5 operator -(Quantity5 a, Dimension b) {
        double result = Quantity2.QuantityOps.Subtract(a, b);
        result = matcher.Combine(result, a.Token().GetParent(), a.Token());
        return new Quantity5(result);
    }

    /// <summary>
    /// Comparisons go straight to QuantityOps without the matcher step.
    /// </summary>
    public static bool operator <(Quantity5 a, Quantity5 b) => Quantity2.QuantityOps.Less(a, b);

    public static bool operator <(Quantity5 a, Dimension b) => Quantity2.QuantityOps.Less(a, b);

    public static bool operator >(Quantity5 a, Quantity5 b) => Quantity2.QuantityOps.Greater(a, b);

    public static bool operator >(Quantity5 a, Dimension b) => Quantity2.QuantityOps.Greater(a, b);

    public static bool operator <=(Quantity5 a, Quantity5 b) => Quantity2.QuantityOps.LessOrEqual(a, b);

    public static bool operator <=(Quantity5 a, Dimension b) => Quantity2.QuantityOps.LessOrEqual(a, b);

    public static bool operator >=(Quantity5 a, Quantity5 b) => Quantity2.QuantityOps.GreaterOrEqual(a, b);

    public static bool operator >=(Quantity5 a, Dimension b) => Quantity2.QuantityOps.GreaterOrEqual(a, b);

    /// <summary>
    /// The same reference, including both null, is equal, and a null left side is unequal;
    /// otherwise Equals runs against b viewed as a Measurement, which may be null.
    /// </summary>
    public static bool operator ==(Quantity5 a, Quantity5 b) {
        if (ReferenceEquals(a, b)) { return true; }
        if (a is null) { return false; }
        return a.Equals((Measurement)b);
    }

    /// <summary>
    /// With no reference check here, a null left side equals only a null Dimension.
    /// </summary>
    public static bool operator ==(Quantity5 a, Dimension b) {
        if (a is null) {
            if (b is null) { return true; }
            return false;
        }
        return a.Equals((Measurement)b);
    }

    /// <summary>
    /// Inequality is the exact negation of the matching == overload.
    /// </summary>
    public static bool operator !=(Quantity5 a, Quantity5 b) => !(a == b);

    public static bool operator !=(Quantity5 a, Dimension b) => !(a == b);
}
