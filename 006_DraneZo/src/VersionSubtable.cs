/*
 * Handles a header subtable with two version tags, 1960 and 1961. CreateTable defines the record
 * pattern that ReadTable requires of the input, and the overrides choose tag-dependent values;
 * GetVersionTag returns 1961 only when both aoux() and aouz() are set.
 */
using System;
using System.IO;

internal sealed class VersionSubtable : HeaderCodecBase
{
    public static RecordFilter CreateTable()
    {
        // The filter accepts either tag as its first short, with the second short fixed at 0 and
        // the int fixed at 61471.
        var filter = new RecordFilter();
        filter.SetSecondShort(0);
        filter.AddFirstShort(1960);
        filter.AddFirstShort(1961);
        filter.SetInt(61471);
        return filter;
    }

    public override RecordFilter BuildTable()
    {
        return CreateTable();
    }

    protected override bool HasVersion1961()
    {
        return aovb().furx() == 1961;
    }

    protected override int __n8ce9457f10452410decc689f()
    {
        // Tag 1960 gives 17; any other tag gives 33.
        if (aovb().furx() == 1960)
        {
            return 17;
        }
        return 33;
    }

    protected override short GetVersionTag()
    {
        if (aoux() != null && aouz() != null)
        {
            return 1961;
        }
        return 1960;
    }

    protected override void ReadTable(BinaryReader reader)
    {
        RecordFilter filter = CreateTable();
        // Input that does not match the filter is rejected with a FormatException.
        if (!RecordFilter.Matches(filter, reader))
        {
            throw new FormatException(StringDecoder2.GetString(1579469809));
        }
    }
}
