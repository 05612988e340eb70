/*
 * Wraps a BigInteger as a script value of kind BigInt, with shared instances for 0 through 1023
 * handed out by Create. Strict equality compares against other integer terms only. A looser
 * comparison also accepts integral doubles, booleans, parseable strings and, as a last step, any
 * value convertible to a number. The == and != operators compare directly against a double.
 */
using System.Numerics;

internal sealed class IntegerTerm : Value2, System.IEquatable<IntegerTerm>
{
    internal readonly System.Numerics.BigInteger Value;

    public static readonly IntegerTerm Zero;
    public static readonly IntegerTerm One;
    private static readonly IntegerTerm[] SmallValues;
    static IntegerTerm()
    {
        Zero = new IntegerTerm((System.Numerics.BigInteger)0);
        One = new IntegerTerm((System.Numerics.BigInteger)1);

        // Entry i holds the value i, for i from 0 to 1023.
        IntegerTerm[] cache = new IntegerTerm[1024];
        for (uint index = 0u; (long)(ulong)index < cache.Length; index++)
        {
            cache[(int)index] = new IntegerTerm((System.Numerics.BigInteger)index);
        }

        SmallValues = cache;
    }

    public IntegerTerm(System.Numerics.BigInteger value) : base(JsValueKind.BigInt)
    {
        Value = value;
    }

    internal static IntegerTerm Create(System.Numerics.BigInteger value)
    {
        IntegerTerm[] cache = SmallValues;
        // E.g. Create(5) returns the cached instance, while Create(1024) or Create(-1) builds a
        // new one.
        if (value >= 0L && value < (long)(uint)cache.Length) { return cache[(int)value]; }
        return new IntegerTerm(value);
    }

    internal static IntegerTerm Create(Value2 value)
    {
        // An existing IntegerTerm is returned as is; anything else is first converted to a
        // BigInteger.
        if (value is IntegerTerm) { return (IntegerTerm)value; }
        IntegerTerm created = Create(NameFormatter2.ToBigInteger(value));
        return created;
    }

    public override object ToObject() { IntegerTerm self = this; object result = self.Value; return result; }
    /// <summary>
    /// Only zero is falsy.
    /// </summary>
    internal override bool IsTruthy() { IntegerTerm self = this; bool result = self.Value != 0L; return result; }

    public static bool operator ==(IntegerTerm term, double number)
    {
        double candidate = number;
        // Only integral doubles can match: 3.0 is compared as the long 3, and 3.5 never matches.
        if (NameFormatter2.IsInteger(candidate))
        {
            IntegerTerm left = term; System.Numerics.BigInteger value = left.Value; double right = number; bool equal = value == (long)right; return equal;
        }

        return false;
    }

    public static bool operator !=(IntegerTerm term, double number) { IntegerTerm left = term; double right = number; bool different = !(left == right); return different; }

    public override string ToString() { IntegerTerm self = this; string result = NameFormatter2.FormatBigInteger(self.Value); return result; }

    protected internal override bool LooselyEquals(Value2 other)
    {
        // Checks run in order: integer, double, boolean, string, then a general conversion to a
        // number compared again recursively.
        if ((object)other is IntegerTerm)
        {
            IntegerTerm integer = (IntegerTerm)(object)other;
            return Equals(integer);
        }

        if ((object)other is DoubleNumber)
        {
            DoubleNumber number = (DoubleNumber)(object)other;
            // E.g. 2.0 matches the term 2.
            if (NameFormatter2.IsInteger(number.Value))
            {
                if (Value == new System.Numerics.BigInteger(number.Value))
                {
                    return true;
                }
            }
        }

        if ((object)other is BoolTerm)
        {
            BoolTerm flag = (BoolTerm)(object)other;
            // true matches only 1, and false only 0.
            return (flag.Value && Value == System.Numerics.BigInteger.One) || (!flag.Value && Value == System.Numerics.BigInteger.Zero);
        }

        System.Numerics.BigInteger parsed;
        // A string such as "42" matches the term 42 when it parses.
        if (other is PooledString && NameFormatter2.TryParseBigInteger(other.ToString(), out parsed) && parsed == Value)
        {
            return true;
        }

        return BigIntegerHelper.CanConvertToNumber(other) && LooselyEquals(NameFormatter2.ConvertTo(other, JsValueKind.Number));
    }

    public override bool Equals(object other) { bool equal = Equals(other as IntegerTerm); return equal; }
    public override bool Equals(Value2 other) { bool equal = Equals((object)other as IntegerTerm); return equal; }

    public bool Equals(IntegerTerm other)
    {
        // Null gives false, and the same reference gives true before any value comparison.
        if ((object)other == null) { return false; }
        IntegerTerm self = this;
        IntegerTerm candidate = other;
        if ((object)self == (object)candidate) { return true; }
        return Value == other.Value;
    }

    /// <summary>
    /// Hashes the wrapped value, consistent with Equals.
    /// </summary>
    public override int GetHashCode() { return Value.GetHashCode(); }
}
