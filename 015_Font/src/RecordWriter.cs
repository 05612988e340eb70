/// <summary>
/// Reads an indexed structure from the stream into a SegmentBuffer. It reads a 16-bit count; when
/// the count is nonzero it then reads an offset size, count + 1 offsets and the data bytes they
/// span. It also records the start position and the position of the last byte read.
/// </summary>
internal sealed class RecordWriter
{
    private OffsetStreamReader reader;

    public RecordWriter(OffsetStreamReader indexedData)
    {
        reader = indexedData;
    }

    internal void WriteTo(SegmentBuffer segment)
    {
        segment.SetStartPosition(reader.GetPosition());
        segment.SetSegmentCount(reader.ReadUInt16Copy());
        if (segment.GetSegmentCount() > 0)
        {
            segment.SetKind(reader.ReadOffSize());
            int[] array = new int[segment.GetSegmentCount() + 1];
            ComparisonHelpers.EnsureCapacity<int>(segment.GetBoundaryList(), segment.GetSegmentCount() + 1);
            for (int i = 0; i <= segment.GetSegmentCount(); i++)
            {
                array[i] = reader.ReadOffset(segment.GetKind());
            }
            segment.SetBoundaries(array);
            // The data length is the last offset minus 1, matching offsets that count from 1. For
            // example, offsets 1, 4 and 9 give 8 bytes.
            int num = segment.GetBoundaries()[segment.GetBoundaries().Length - 1] - 1;
            ComparisonHelpers.EnsureCapacity<byte>(segment.GetDataList(), num);
            segment.SetData(reader.ReadBytes(num));
        }
        segment.SetEndPosition(reader.GetPosition() - 1);
    }
}
