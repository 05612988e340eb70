using System;

/// <summary>
/// Length value with a level kind.
/// </summary>
internal sealed class Dimension2
{
    internal int Length;
    internal CellRef Kind;

    internal Dimension2(int length, CellRef kind)
    {
        Length = length;
        Kind = kind;
    }

    /// <summary>Copy constructor.</summary>
    /// <param name="aOther">Object to copy.</param>
    internal Dimension2(Dimension2 aOther)
    {
        Length = aOther.Length;
        Kind = aOther.Kind;
    }

    internal void Write(DocumentPrinter builder, string separator)
    {
        // The length is always written. A suffix of 'l' characters follows, one per kind level,
        // and for example kind 3 gives "lll".
        builder.AppendFixed(Length);

        int level = (int)Kind;
        // Only kind 0 writes the separator. A nonzero kind ends with its suffix and no separator.
        if (level == 0)
        {
            if (separator != null)
            {
                builder.AppendText(separator);
            }

            return;
        }

        builder.AppendText("l");
        for (; level > 1; level--)
        {
            builder.AppendChar('l');
        }
    }

    /// <summary>
    /// Merges two values into one.
    /// </summary>
    /// <param name="a">First value.</param>
    /// <param name="b">Second value.</param>
    /// <returns>Merged value.</returns>
    internal static Dimension2 Merge(Dimension2 a, Dimension2 b)
    {
        // A zero-length first value counts as kind None, so any nonzero second value can replace
        // it.
        CellRef max = a.Kind;
        if (a.Length == 0)
        {
            max = CellRef.None;
        }

        // Same kind: the lengths add, so (2, k) merged with (3, k) gives (5, k).
        if (max == b.Kind)
        {
            return new Dimension2(a.Length + b.Length, max);
        }

        // A higher-ranked kind with a nonzero length replaces the first value entirely. Otherwise
        // the first value is kept and b is dropped.
        if ((int)max < (int)b.Kind && b.Length != 0)
        {
            return new Dimension2(b.Length, b.Kind);
        }

        return new Dimension2(a.Length, max);
    }

    /// <summary>
    /// Scales the length with overflow checking.
    /// </summary>
    /// <param name="a">Value to adjust.</param>
    /// <param name="b">Factor.</param>
    /// <param name="c">Overflow flag.</param>
    /// <returns>Adjusted value.</returns>
    internal static Dimension2 AdjustWithFlag(Dimension2 a, int b, ref bool c)
    {
        // Only the length is scaled and the kind is kept. Overflow is reported through c.
        return new Dimension2(SafeIntMath.MulChecked(a.Length, b, 0, ref c), a.Kind);
    }

    /// <summary>
    /// Divides the length by the given value.
    /// </summary>
    /// <param name="a">Value to adjust.</param>
    /// <param name="b">Divisor.</param>
    /// <returns>Adjusted value.</returns>
    internal static Dimension2 Adjust(Dimension2 a, int b)
    {
        // Only the quotient is kept. The flag and remainder from DivRem are not used.
        bool z = false;
        int r = 0;
        return new Dimension2(SafeIntMath.DivRem(a.Length, b, ref z, ref r), a.Kind);
    }
}
