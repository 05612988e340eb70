/*
 * Defines a record whose default ConfigBuilder carries tags 1960 and 1961. The tag chosen depends
 * on which of brah and braj is non-null, and the size is 17 for tag 1960 and 33 otherwise.
 */
using System;
using System.IO;

internal sealed class RecordSerializer : RecordBase3
{
    public static ConfigBuilder CreateDefaultRecord()
    {
        ConfigBuilder a = new ConfigBuilder();
        a.dklr(0);
        a.dklk(1960);
        a.dklk(1961);
        a.dklq(61471);
        return a;
    }

    public override ConfigBuilder CreateRecord()
    {
        return CreateDefaultRecord();
    }

    protected override bool MatchesSecondaryTag()
    {
        return bral().gnxs() == 1961;
    }

    protected override int GetRecordSize()
    {
        if (bral().gnxs() == 1960)
        {
            return 17;
        }
        return 33;
    }

    /// <summary>
    /// brah takes precedence: when both are set, 1960 is used, and when neither is set, 1960 is
    /// used as well.
    /// </summary>
    protected override short GetRecordTag()
    {
        int b;
        if (brah() != null)
        {
            b = 1960;
        }
        else if (braj() != null)
        {
            b = 1961;
        }
        else
        {
            b = 1960;
        }
        return (short)b;
    }

    protected override void ReadRecord(BinaryReader reader)
    {
        ConfigBuilder a = CreateDefaultRecord();
        // Parsing goes into a fresh default record, and a false result from dkls throws
        // FormatException.
        if (!ConfigBuilder.dkls(a, reader))
        {
            throw new FormatException(StringTable5.Lookup(-843759546));
        }
    }
}
