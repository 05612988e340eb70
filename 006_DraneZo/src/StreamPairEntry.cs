/// <summary>
/// Holds an integer and two fdr streams kept through base-class accessors, and writes them out.
/// WriteContent writes a label, then the number, or a fixed string when it equals 1073741824, then
/// each of two optional blocks only when any of its four coordinates is nonzero, and finally both
/// streams under names built from prefix.
/// </summary>
internal sealed class StreamPairEntry : wbx
{
    private int number;
    internal int GetValue()
    {
        return number;
    }

    internal void SetValue(int newValue)
    {
        number = newValue;
    }

    internal fdr GetFirstStream()
    {
        return flxs();
    }

    internal void SetFirstStream(fdr stream)
    {
        flxt(stream);
    }

    internal fdr GetSecondStream()
    {
        return flxu();
    }

    internal void SetSecondStream(fdr stream)
    {
        flxv(stream);
    }

    internal override void WriteContent(abou writer, int indent, string prefix)
    {
        writer.hawi(StringTable2.ezih(935628407));
        if (number != 1073741824)
        {
            writer.hawu(number);
        }
        else
        {
            writer.hawf(StringTable2.ezih(935628316));
        }

        // The block is skipped when all four values read through ehxb and ehxd are zero.
        if (flxy().ehxb().dfzy() != 0 || flxy().ehxb().dfzz() != 0
            || flxy().ehxd().dfzy() != 0 || flxy().ehxd().dfzz() != 0)
        {
            writer.hawf(StringTable2.ezih(935628332));
            flxy().ehxf(writer);
        }

        if (flya().ehxb().dfzy() != 0 || flya().ehxb().dfzz() != 0
            || flya().ehxd().dfzy() != 0 || flya().ehxd().dfzz() != 0)
        {
            writer.hawf(StringTable2.ezih(935628340));
            flya().ehxf(writer);
        }

        writer.hayf(GetFirstStream(), prefix + StringTable2.ezih(936667652), indent);
        writer.hayf(GetSecondStream(), prefix + StringTable2.ezih(936667473), indent);
    }

    /// <summary>
    /// Disposes both streams; both accessors must return non-null streams here.
    /// </summary>
    public override void Dispose()
    {
        GetFirstStream().Dispose();
        GetSecondStream().Dispose();
    }
}
