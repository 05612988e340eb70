/*
 * Binary record made of a PackedHeader3 and one unsigned 32-bit value. ReadContent first checks
 * the stream against the fixed header described by CreateHeader and throws FormatException on a
 * mismatch; only then does it read the header and the value.
 */
using System.IO;

internal sealed class RecordChunk : BinaryRecord10
{

    /// <summary>
    /// Held as a long so the full unsigned 32-bit range read by ReadContent fits without a sign
    /// change.
    /// </summary>
    internal long recordValue;

    public PackedHeader3 header;

    internal RecordChunk()
    {
        header = new PackedHeader3();
    }

    public static RecordFilter CreateHeader()
    {
        RecordFilter filter = new RecordFilter();
        filter.SetSecondShort(0);
        filter.AddSecondShort(15);
        filter.SetFirstShort(0);
        filter.SetInt(61453);
        filter.SetLong(4);
        return filter;
    }

    protected override void ReadContent(BinaryReader reader)
    {
        if (!RecordFilter.Matches(CreateHeader(), reader))
        {
            throw new System.FormatException(StringDecoder2.GetString(1579472186));
        }
        header.ReadFrom(reader);
        recordValue = BinaryHelper.ReadUInt32(reader);
    }

    protected override void WriteContent(BinaryWriter writer)
    {
        header.WriteTo(writer);
        BinaryHelper.WriteInt32(writer, recordValue);
    }

}
