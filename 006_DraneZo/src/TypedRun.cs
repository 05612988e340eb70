/// <summary>
/// Pairs a length with a BorderSpec kind. Its helpers write, merge, multiply and divide runs, and
/// each one that produces a run returns a new TypedRun, leaving its inputs unchanged.
/// </summary>
internal sealed class TypedRun
{
    internal int Length;
    internal BorderSpec Kind;
    internal TypedRun(int length, BorderSpec kind)
    {
        Length = length;
        Kind = kind;
    }

    internal TypedRun(TypedRun other)
    {
        Length = other.Length;
        Kind = other.Kind;
    }

    internal void WriteTo(OutputWriter writer, string suffix)
    {
        writer.cgwo(Length);
        // Kind 0 writes only the optional suffix. A kind of n writes a decoded string followed by
        // n - 1 'l' characters, so kind 3 adds "ll".
        int count = (int)Kind;
        if (count == 0)
        {
            if (suffix != null)
            {
                writer.cgvz(suffix);
            }
        }
        else
        {
            writer.cgvz(StringDecoder2.GetString(1580647224));
            while (count > 1)
            {
                writer.cgvy('l');
                count--;
            }
        }
    }

    internal static TypedRun Merge(TypedRun first, TypedRun second)
    {
        // An empty first run counts as kind 0. Runs of the same kind add their lengths: (3, 1) and
        // (2, 1) give (5, 1). Otherwise a non-empty second run of higher kind wins: (3, 0) and (2,
        // 2) give (2, 2). In every other case the first run stays.
        BorderSpec kind = first.Kind;
        if (first.Length == 0)
        {
            kind = (BorderSpec)0;
        }

        TypedRun result;
        if (kind == second.Kind)
        {
            result = new TypedRun(first.Length + second.Length, kind);
        }
        else if ((int)kind < (int)second.Kind && second.Length != 0)
        {
            result = new TypedRun(second.Length, second.Kind);
        }
        else
        {
            result = new TypedRun(first.Length, kind);
        }

        return result;
    }

    internal static TypedRun Extend(TypedRun run, int factor, ref bool overflow)
    {
        // The overflow flag from MultiplyAddChecked passes back to the caller, and the kind is
        // kept.
        TypedRun result = new TypedRun(FixedPointMath.MultiplyAddChecked(run.Length, factor, 0, ref overflow), run.Kind);
        return result;
    }

    internal static TypedRun Trim(TypedRun run, int divisor)
    {
        bool overflow = false;
        int remainder = 0;
        // The remainder and overflow flag from DivRemChecked are not used afterwards; only the
        // quotient becomes the new length.
        TypedRun result = new TypedRun(FixedPointMath.DivRemChecked(run.Length, divisor, ref overflow, ref remainder), run.Kind);
        return result;
    }
}
