internal sealed partial class TextPlacement
{
    /// <summary>
    /// offset can be reassigned. The two run references are readonly, but their Kind can still
    /// change, as ClearOffsets does.
    /// </summary>
    internal int offset;

    internal readonly TypedRun horizontal;

    internal readonly TypedRun vertical;

    private TextPlacement(int a, TypedRun b, TypedRun c)
    {
        offset = a;
        horizontal = b;
        vertical = c;
    }

    internal static readonly TextPlacement Empty = new TextPlacement();

    internal static readonly TextPlacement Plain = new TextPlacement(0, 0, BorderSpec.None, 0, BorderSpec.None);

    internal static readonly TextPlacement Shifted = new TextPlacement(0, 65536, BorderSpec.Absolute, 0, BorderSpec.None);

    internal static readonly TextPlacement Scaled = new TextPlacement(0, 65536, BorderSpec.Relative, 0, BorderSpec.None);

    internal static readonly TextPlacement ShiftedBoth = new TextPlacement(0, 65536, BorderSpec.Absolute, 65536, BorderSpec.Absolute);

    /// <summary>
    /// Negated differs from Shifted only in the sign of its horizontal length.
    /// </summary>
    internal static readonly TextPlacement Negated = new TextPlacement(0, -65536, BorderSpec.Absolute, 0, BorderSpec.None);

    internal OutputWriter Apply(OutputWriter a, string b)
    {
        // Output order is the offset, then b if it is not null, then each non-empty run prefixed
        // by its own marker. A null or zero-length run writes nothing.
        a.WriteInt(offset);
        if (b != null)
        {
            a.WriteString(b);
        }
        if (horizontal != null && horizontal.Length != 0)
        {
            a.WriteString(StringDecoder2.DecodeString(1579636218));
            horizontal.WriteTo(a, b);
        }
        if (vertical != null && vertical.Length != 0)
        {
            a.WriteString(StringDecoder2.DecodeString(1579636125));
            vertical.WriteTo(a, b);
        }
        return a;
    }

    internal void Reset()
    {
    }

    internal void ClearOffsets()
    {
        // After this call, a zero-length run on either axis carries kind None. Runs with a nonzero
        // length keep their kind.
        if (horizontal.Length == 0)
        {
            horizontal.Kind = BorderSpec.None;
        }
        if (vertical.Length == 0)
        {
            vertical.Kind = BorderSpec.None;
        }
    }

    internal TextPlacement Invert(bool a)
    {
        // true negates the offset and both lengths but keeps their kinds. For example, offset 3
        // and horizontal 65536 become -3 and -65536.
        int num = (a ? (-1) : 1);
        return new TextPlacement(num * offset, num * horizontal.Length, horizontal.Kind, num * vertical.Length, vertical.Kind);
    }

    internal static TextPlacement Add(TextPlacement a, TextPlacement b)
    {
        // Offsets are summed directly, while each axis is combined by TypedRun.Merge.
        return new TextPlacement(a.offset + b.offset, TypedRun.Merge(a.horizontal, b.horizontal), TypedRun.Merge(a.vertical, b.vertical));
    }

    internal static TextPlacement Scale(TextPlacement a, int b, ref bool c)
    {
        // The same ref flag c is passed through all three computations, so any one of them can set
        // it.
        return new TextPlacement(FixedPointMath.MultiplyAddChecked(a.offset, b, 0, ref c), TypedRun.Extend(a.horizontal, b, ref c), TypedRun.Extend(a.vertical, b, ref c));
    }

    internal static TextPlacement ScaleRounded(TextPlacement a, int b, ref bool c)
    {
        int value = 0;
        // The remainder written to value is discarded. Trim takes no flag, so only the offset
        // division can report through c.
        return new TextPlacement(FixedPointMath.DivRemChecked(a.offset, b, ref c, ref value), TypedRun.Trim(a.horizontal, b), TypedRun.Trim(a.vertical, b));
    }
}
