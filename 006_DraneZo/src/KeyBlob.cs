/*
 * Pairs an EntryKey segment with a byte payload and exposes the segment's fields. It decodes the
 * segment's span of the payload as text through CmapTable.DecodeText and defines equality over
 * segment, offset and payload.
 */
using System;
using System.Text;

internal class KeyBlob
{
    internal EntryKey Segment;
    protected int Offset;
    protected byte[] Payload;

    protected KeyBlob(EntryKey segment, byte[] payload)
    {
        Segment = segment;
        Payload = payload;
    }

    internal EntryKey GetSegment()
    {
        return Segment;
    }

    public int SegmentStart()
    {
        return Segment.GetStart();
    }

    public int SegmentLength()
    {
        return Segment.GetLength();
    }

    public int SegmentCount()
    {
        return Segment.GetCount();
    }

    public int SegmentFlags()
    {
        return Segment.GetFlags();
    }

    public byte[] GetPayload()
    {
        return Payload;
    }

    public string ReadPayloadText()
    {
        return CmapTable.DecodeText(Payload, SegmentStart(), SegmentLength());
    }

    /// <summary>
    /// Produces '[' followed by the segment, then two looked-up strings placed around the decoded
    /// text.
    /// </summary>
    public string Describe()
    {
        StringBuilder stringBuilder = new StringBuilder();
        stringBuilder.Append('[');
        stringBuilder.Append(Segment);
        stringBuilder.Append(StringTable5.Lookup(-844765359));
        stringBuilder.Append(ReadPayloadText());
        stringBuilder.Append(StringTable5.Lookup(-844765337));
        return stringBuilder.ToString();
    }

    public bool IsSameKey(KeyBlob other)
    {
        if (null == other)
        {
            return false;
        }
        if (object.ReferenceEquals(this, other))
        {
            return true;
        }
        // object.Equals on the arrays is reference identity, so two blobs with equal bytes held in
        // different arrays are not equal.
        return object.Equals(other.Segment, Segment) && other.Offset == Offset && object.Equals(other.Payload, Payload);
    }

    public override bool Equals(object obj)
    {
        return IsSameKey(obj as KeyBlob);
    }

    /// <summary>
    /// ORs every payload byte into the segment hash, shifted by 0, 8, 16 or 24 bits by its position
    /// within each group of four; for example, payload [1,2] adds 0x0201. Offset is not mixed in.
    /// </summary>
    public override int GetHashCode()
    {
        int num = Segment.GetHashCode();
        for (int i = 0; i < Payload.Length; i += 4)
        {
            for (int j = 0; j < 4 && j + i < Payload.Length; j++)
            {
                num |= Payload[i + j] << j * 8;
            }
        }
        return num;
    }

    public static bool operator ==(KeyBlob left, KeyBlob right)
    {
        return object.Equals(left, right);
    }

    public static bool operator !=(KeyBlob left, KeyBlob right)
    {
        return !object.Equals(left, right);
    }
}
