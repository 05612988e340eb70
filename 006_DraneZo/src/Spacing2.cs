internal sealed partial class Spacing2
{
    /// <summary>
    /// The only field that is not readonly. Negate, Concat, Scale and Offset still return new
    /// instances rather than change it.
    /// </summary>
    internal int constant;

    internal readonly Dimension2 first;

    internal readonly Dimension2 second;

    private Spacing2(int constant, Dimension2 first, Dimension2 second)
    {
        this.constant = constant;
        this.first = first;
        this.second = second;
    }

    internal static readonly Spacing2 Default = new Spacing2();

    /// <summary>
    /// The five-argument form takes constant, then value and CellRef for first, then for second, in
    /// the order Negate passes them.
    /// </summary>
    internal static readonly Spacing2 Zero = new Spacing2(0, 0, CellRef.None, 0, CellRef.None);

    internal static readonly Spacing2 Unit = new Spacing2(0, 65536, CellRef.Primary, 0, CellRef.None);

    internal static readonly Spacing2 SecondaryUnit = new Spacing2(0, 65536, CellRef.Secondary, 0, CellRef.None);

    internal static readonly Spacing2 Full = new Spacing2(0, 65536, CellRef.Primary, 65536, CellRef.Primary);

    internal static readonly Spacing2 NegativeUnit = new Spacing2(0, -65536, CellRef.Primary, 0, CellRef.None);

    /// <summary>
    /// Writes constant, then ns if it is given. Each non-null dimension with a non-zero ftxv
    /// follows behind its separator string, and zero parts are left out.
    /// </summary>
    internal DocumentPrinter Apply(DocumentPrinter a, string ns)
    {
        a.AppendFixed(constant);
        if (ns != null)
        {
            a.AppendText(ns);
        }
        if (first != null && first.ftxv != 0)
        {
            a.AppendText(StringTable5.Lookup(-843660636));
            first.ftxx(a, ns);
        }
        if (second != null && second.ftxv != 0)
        {
            a.AppendText(StringTable5.Lookup(-843660613));
            second.ftxx(a, ns);
        }
        return a;
    }

    internal void Finish()
    {
    }

    /// <summary>
    /// Needs both dimensions to be non-null. Only parts whose ftxv is zero lose their CellRef.
    /// </summary>
    internal void ClearEmpty()
    {
        if (first.ftxv == 0)
        {
            first.ftxw = CellRef.None;
        }
        if (second.ftxv == 0)
        {
            second.ftxw = CellRef.None;
        }
    }

    internal Spacing2 Negate(bool xyFlip)
    {
        // Example: xyFlip true turns constant 3 and first 65536 into -3 and -65536. False returns
        // an equal copy, and CellRefs are kept in both cases.
        int num = (xyFlip ? (-1) : 1);
        return new Spacing2(num * constant, num * first.ftxv, first.ftxw, num * second.ftxv, second.ftxw);
    }

    internal static Spacing2 Concat(Spacing2 d1, Spacing2 d2)
    {
        return new Spacing2(d1.constant + d2.constant, Dimension2.ftxy(d1.first, d2.first), Dimension2.ftxy(d1.second, d2.second));
    }

    internal static Spacing2 Scale(Spacing2 d, int v, ref bool overflow)
    {
        // One overflow flag is passed to all three calls, so the caller reads a single flag for
        // the whole spacing.
        return new Spacing2(SafeIntMath.MulChecked(d.constant, v, 0, ref overflow), Dimension2.ftxz(d.first, v, ref overflow), Dimension2.ftxz(d.second, v, ref overflow));
    }

    internal static Spacing2 Offset(Spacing2 d, int v, ref bool overflow)
    {
        // The remainder from DivRem lands in v2 and is discarded. The dimensions use ftya, which
        // takes no flag.
        int v2 = 0;
        return new Spacing2(SafeIntMath.DivRem(d.constant, v, ref overflow, ref v2), Dimension2.ftya(d.first, v), Dimension2.ftya(d.second, v));
    }
}
