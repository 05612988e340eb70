internal partial struct IntRange2 : System.IEquatable<IntRange2>
{
    /// <summary>
    /// Inclusive lower bound; Create never accepts a negative value here.
    /// </summary>
    public readonly int Start;

    /// <summary>
    /// Exclusive upper bound, so a range with End equal to Start is empty.
    /// </summary>
    public readonly int End;

    internal IntRange2(int start, int end)
    {
        Start = start;
        End = end;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    internal int Length()
    {
        // End minus Start, e.g. [3..7) has length 4; never negative for values built through
        // Create.
        return End - Start;
    }

    /// <summary>
    /// Shared by Create and TryParseCore so that throwing and non-throwing callers apply the same
    /// two rules.
    /// </summary>
    private static bool Validate(int start, int end, bool throwOnError)
    {
        // Negative starts are rejected before the order check, so the start error takes precedence
        // when both rules fail.
        if (start < 0)
        {
            if (throwOnError)
            {
                throw new System.ArgumentOutOfRangeException(StringDecoder2.GetString(1579576862), start, null);
            }

            return false;
        }

        // Equal ends are allowed and give an empty range, so only a strictly smaller end is
        // refused.
        if (end < start)
        {
            if (throwOnError)
            {
                throw new System.ArgumentOutOfRangeException(StringDecoder2.GetString(1579576851), end, null);
            }

            return false;
        }

        return true;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public static IntRange2 Create(int start, int end)
    {
        // The return value is ignored because with throwOnError set, an invalid pair throws
        // instead.
        Validate(start, end, true);

        return new IntRange2(start, end);
    }

    public bool Equals(IntRange2 other)
    {
        if (Start == other.Start)
        {
            return End == other.End;
        }

        return false;
    }

    public override bool Equals(object obj)
    {
        if (obj is IntRange2)
        {
            return Equals((IntRange2)obj);
        }

        return false;
    }

    public static bool operator ==(IntRange2 left, IntRange2 right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(IntRange2 left, IntRange2 right)
    {
        return !left.Equals(right);
    }

    public override int GetHashCode()
    {
        // Multiplying by the odd constant 397 keeps swapped pairs such as (1,2) and (2,1) from
        // hashing alike.
        return (Start * 397) ^ End;
    }

    public override string ToString()
    {
        // An empty range is formatted with a single number, matching the "[n)" form that
        // TryParseCore reads back.
        if (Start == End)
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, StringDecoder2.GetString(1579576868), Start);
        }

        return string.Format(System.Globalization.CultureInfo.InvariantCulture, StringDecoder2.GetString(1580266124), Start, End);
    }

    /// <summary>
    /// Accepts "[n)" for an empty range at n, or "[a..b)"; anything else yields default and false.
    /// </summary>
    private static bool TryParseCore(StringSegment text, bool throwOnError, out IntRange2 result)
    {
        // At least three characters, so a bracket pair with one digit between them is the shortest
        // accepted input.
        if (text.GetLength() >= 3 && text[0] == '[' && text[text.GetLength() - 1] == ')')
        {
            text = text.Substring(1, text.GetLength() - 2);
            if (StringHelper.TryParseInt(text, out var start, out var rest))
            {
                text = rest;
                int end;
                if (text.GetLength() == 0)
                {
                    // With no "..b" part, the end defaults to the start, giving an empty range.
                    end = start;
                }
                else
                {
                    // The separator must be followed by at least one character; "[1..)" fails
                    // here.
                    if (text.GetLength() < 3 || text[0] != '.' || text[1] != '.')
                    {
                        result = default(IntRange2);
                        return false;
                    }

                    text = text.Substring(2);
                    bool failed = !StringHelper.TryParseInt(text, out end, out rest);
                    text = rest;
                    // Trailing text after the second number rejects the whole input.
                    if (failed || text.GetLength() > 0)
                    {
                        result = default(IntRange2);
                        return false;
                    }
                }

                // Parsed values still go through the range rules; only here can throwOnError raise
                // from a parse.
                if (Validate(start, end, throwOnError))
                {
                    result = Create(start, end);
                    return true;
                }
            }
        }

        result = default(IntRange2);
        return false;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public static bool TryParse(StringSegment text, out IntRange2 result)
    {
        return TryParseCore(text, false, out result);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public static bool TryParse(string text, out IntRange2 result)
    {
        return TryParse(StringSlices.FromString(text), out result);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    public static IntRange2 Parse(string text)
    {
        return Parse(StringSlices.FromString(text));
    }

    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public void Deconstruct(out int start, out int end)
    {
        start = Start;
        end = End;
    }
}
