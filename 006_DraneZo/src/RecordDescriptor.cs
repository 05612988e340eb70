/*
 * Describes a record with two tag forms, 1760 and 1761, through a filter built with those tags, a
 * second short of 0 and the int 61470. The tag written is 1761 only when both aoux() and aouz()
 * are non-null. The size value is 17 for tag 1760 and 33 otherwise. Reading checks the input
 * against a newly built filter and throws FormatException if it does not match.
 */
using System;
using System.IO;

internal sealed class RecordDescriptor : HeaderCodecBase
{
    public static RecordFilter CreateDescriptor()
    {
        RecordFilter filter = new RecordFilter();
        filter.SetSecondShort(0);
        filter.AddFirstShort(1760);
        filter.AddFirstShort(1761);
        filter.SetInt(61470);
        return filter;
    }

    public override RecordFilter GetDescriptor()
    {
        return CreateDescriptor();
    }

    protected override bool IsMatchingTag()
    {
        return aovb().furx() == 1761;
    }

    protected override int __n8ce9457f10452410decc689f()
    {
        if (aovb().furx() == 1760)
        {
            return 17;
        }
        return 33;
    }

    protected override short GetTagCode()
    {
        if (aoux() != null && aouz() != null)
        {
            return 1761;
        }
        return 1760;
    }

    protected override void ReadDescriptor(BinaryReader reader)
    {
        RecordFilter filter = CreateDescriptor();
        if (!RecordFilter.Matches(filter, reader))
        {
            throw new FormatException(StringDecoder2.GetString(1579469363));
        }
    }
}
