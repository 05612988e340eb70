/// <summary>
/// Reads one length-delimited message: ReadLengthAndPush opens it, then tags are read until a tag
/// of kind 0 returns the filled object. Kinds 1–3 set the offset, extent and stride as unsigned
/// 32-bit values, kinds 4 and 5 set the two flags, and kind 6 reads a nested RecordHeaderData. Any
/// other kind is skipped through its payload, and a repeated kind overwrites the earlier value.
/// </summary>
internal sealed class RecordMessage
{
    internal uint baseOffset;
    internal uint extentSize;
    internal uint stride;
    internal bool isCompressed;
    internal bool isHidden;
    internal RecordHeaderData payload;

    public RecordMessage() { }

    internal static RecordMessage Read(RecordReader4 reader)
    {
        var aggr = new RecordMessage();
        reader.ReadLengthAndPush();

        while (true)
        {
            var opre = reader.ReadTag();
            switch (opre.Kind)
            {
                case 0:
                    return aggr;
                case 1:
                    aggr.baseOffset = reader.ReadUInt32();
                    continue;
                case 2:
                    aggr.extentSize = reader.ReadUInt32();
                    continue;
                case 3:
                    aggr.stride = reader.ReadUInt32();
                    continue;
                case 4:
                    aggr.isCompressed = reader.ReadBool();
                    continue;
                case 5:
                    aggr.isHidden = reader.ReadBool();
                    continue;
                case 6:
                    aggr.payload = RecordHeaderData.Read(reader);
                    continue;
                default:
                    reader.SkipField(opre.Payload);
                    continue;
            }
        }
    }
}
