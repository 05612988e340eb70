/*
 * Header codec for records whose first short is 1764 or 1765. Read rejects any input that does not
 * match the template built by CreateHeader, and only 1765 passes the version check.
 */
using System;
using System.IO;

internal sealed class HeaderCodec : HeaderCodecBase
{
    public static RecordFilter CreateHeader()
    {
        var filter = new RecordFilter();

        filter.SetSecondShort(0);
        filter.AddFirstShort(1764);
        filter.AddFirstShort(1765);
        filter.SetInt(0xf020);
        return filter;
    }

    public override RecordFilter CreateHeaderInstance()
    {
        return CreateHeader();
    }

    protected override bool IsVersionValid()
    {
        return (aovb().furx() == 1765);
    }

    protected override int __n8ce9457f10452410decc689f()
    {
        // 1764 yields 17; any other value, including 1765, yields 33.
        if (aovb().furx() == 1764)
        {
            return 17;
        }
        else
        {
            return 33;
        }
    }

    protected override short GetKind()
    {
        // The kind is 1764 when either aoux or aouz is null, and 1765 only when both are present.
        return (short)(((aoux() == null) || (aouz() == null)) ? 1764 : 1765);
    }

    protected override void Read(BinaryReader reader)
    {
        RecordFilter expected = CreateHeader();
        BinaryReader input = reader;
        if (!RecordFilter.Matches(expected, input))
        {
            throw new FormatException(StringDecoder2.GetString(1579469539));
        }
    }
}
