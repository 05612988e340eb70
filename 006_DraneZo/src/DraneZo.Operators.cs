using System.Collections.Generic;

/// <summary>
/// Content element holding a list of indexes.
/// </summary>
internal sealed class IndexListElement : zgz
{
    private List<int> values;

    internal IndexListElement(byte kind, List<int> values) : base(kind, fjw.IndexList)
    {
        this.values = values;
    }

    internal List<int> GetValues()
    {
        return values;
    }

    internal override void WriteContent(abou writer)
    {
        gmqd(writer, StringTable2.ezih(936405766));
        writer.hawx(values);
    }

    public override void Dispose()
    {
        // After Dispose, GetValues returns null.
        values.Clear();
        values = null;
    }

    internal override aboa Clone()
    {
        // The copy holds its own list, so disposing either one leaves the values seen by the
        // other intact.
        IndexListElement copy = new IndexListElement(gmqc(), new List<int>(values));

        return copy;
    }
}
