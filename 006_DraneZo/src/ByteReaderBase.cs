/*
 * Reads a one- or two-byte length from a text segment and passes the static sharedText to
 * FillMetrics, so sharedText must be set before Process runs.
 */
using System;
using System.IO;

[Serializable]
internal class ByteReaderBase : FontSubsetter4
{
    internal static SegmentedText2 sharedText;
    internal static int firstValue;
    internal static int secondValue;

    protected static int ReadLength(TextSegment2 segment) {
        BinaryReader reader = new BinaryReader(segment.GetStream());
        // A stream longer than one byte holds a little-endian 16-bit length.
        bool isWide = reader.BaseStream.Length > 1L;
        int length;
        if (isWide) {
            length = reader.ReadUInt16();
        } else {
            length = reader.ReadByte();
        }
        return length;
    }

    protected void Process(ConfigTable table) {
        FillMetrics(table, sharedText);
    }
}
