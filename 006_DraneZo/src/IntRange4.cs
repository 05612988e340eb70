internal partial struct IntRange4 : System.IEquatable<IntRange4>, System.IComparable<IntRange4> {

    /// <summary>
    /// Start and End are stored exactly as the constructor receives them; only Create and the parse
    /// methods run Validate.
    /// </summary>
    public readonly int Start;
    public readonly int End;

    internal IntRange4(int a, int b)
    {
        Start = a;
        End = b;
    }

    /// <summary>
    /// Rejects a negative Start, a zero Start paired with a nonzero End, and a negative End. It
    /// throws ArgumentOutOfRangeException when c is true and returns false otherwise, so (0,0) and
    /// (3,0) pass while (0,5) and (3,-1) fail.
    /// </summary>
    private static bool Validate(int a, int b, bool c)
    {
        if (a < 0 || a == 0 && b != 0) {
            if (c)
                throw new System.ArgumentOutOfRangeException(StringDecoder2.GetString(1579576944), a, null);

            return false;
        }
        if (b < 0) {
            if (c)
                throw new System.ArgumentOutOfRangeException(StringDecoder2.GetString(1579576837), b, null);

            return false;
        }

        return true;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public static IntRange4 Create(int a, int b)
    {
        // Validate is told to throw, so an invalid pair never reaches the constructor here.
        Validate(a, b, true);
        return new IntRange4(a, b);
    }

    public override bool Equals(object a) => a is IntRange4 && Equals((IntRange4)a);

    public bool Equals(IntRange4 a) => Start == a.Start && End == a.End;

    /// <summary>
    /// Orders by Start and then by End, so (1,9) sorts before (2,0), and (2,3) before (2,4).
    /// </summary>
    public int CompareTo(IntRange4 a)
    {
        if (Start < a.Start)
            return -1;

        if (Start > a.Start)
            return 1;

        if (End < a.End)
            return -1;

        return End > a.End ? 1 : 0;
    }

    public static bool operator ==(IntRange4 a, IntRange4 b) => a.Equals(b);

    public static bool operator !=(IntRange4 a, IntRange4 b) => !a.Equals(b);

    public static bool operator <(IntRange4 a, IntRange4 b) => a.CompareTo(b) < 0;

    public static bool operator <=(IntRange4 a, IntRange4 b) => a.CompareTo(b) <= 0;

    public static bool operator >(IntRange4 a, IntRange4 b) => a.CompareTo(b) > 0;

    public static bool operator >=(IntRange4 a, IntRange4 b) => a.CompareTo(b) >= 0;

    /// <summary>
    /// For (1,2) this gives 397 ^ 2 = 399.
    /// </summary>
    public override int GetHashCode() => Start * 397 ^ End;

    public override string ToString() => $"{Start.ToString(System.Globalization.CultureInfo.InvariantCulture)}{StringDecoder2.GetString(1580709144)}{End.ToString(System.Globalization.CultureInfo.InvariantCulture)}";

    /// <summary>
    /// Accepts only an integer, a comma, and a second integer that ends the text, so "2,5" parses
    /// while "2,5x" and "2," fail. Text shorter than three characters is rejected up front, and b
    /// decides whether an invalid range throws or just returns false.
    /// </summary>
    private static bool TryParseCore(StringSegment a, bool b, out IntRange4 c)
    {
        if (a.GetLength() >= 3 && StringHelper.TryParseInt32(a, out int start, out StringSegment rest)) {
            a = rest;
            if (a.GetLength() >= 2 && a[0] == ',') {
                a = a.Slice(1);
                if (StringHelper.TryParseInt32(a, out int end, out rest) && rest.GetLength() == 0) {
                    a = rest;
                    if (Validate(start, end, b)) {
                        c = new IntRange4(start, end);
                        return true;
                    }
                }
            }
        }
        c = default;
        return false;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public static bool TryParse(StringSegment a, out IntRange4 b) => TryParseCore(a, false, out b);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public static bool TryParse(string a, out IntRange4 b) => TryParse(StringSlices.AsSegment(a), out b);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public static IntRange4 Parse(string a) => Parse(StringSlices.AsSegment(a));

    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public void Deconstruct(out int a, out int b)
    {
        a = Start;
        b = End;
    }
}
