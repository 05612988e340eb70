/*
 * Base for records that link to a following record. Reading takes a length from a packed header
 * and then lets the next record read. Writing only forwards to the next record when one is set.
 */
using System.IO;

internal abstract class ChainedRecord : RecordBase
{
    private RecordBase next;

    protected abstract void SetLength(int length);

    internal RecordBase Next() { ChainedRecord self = this; RecordBase result = self.next; return result; }
    internal void SetNext(RecordBase value) { next = value; }

    /// <summary>
    /// SetLength gets the header's index before the next record reads from the rewound stream.
    /// </summary>
    protected override void ReadFrom(System.IO.BinaryReader reader) { ChainedRecord self = this; self.SetLength(ReadLength(reader)); self.Next().Read(reader); }

    protected override void WriteTo(System.IO.BinaryWriter writer)
    {
        if (Next() != null)
        {
            Next().Write(writer);
        }
    }

    /// <summary>
    /// After reading the whole header it moves the stream position back 8 bytes, leaving those
    /// bytes to be read again by the next call.
    /// </summary>
    private static int ReadLength(System.IO.BinaryReader reader) { PackedHeaderRecord header = new PackedHeaderRecord(); header.Read(reader); reader.BaseStream.Position -= 8L; return header.GetIndex(); }
}
