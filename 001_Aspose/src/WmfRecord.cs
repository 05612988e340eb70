/*
 * Reads metafile records from a BinaryReader in two layouts. ReadHeader expects a 32-bit size
 * counted in 16-bit words, followed by a 16-bit type. ReadRecord expects a 32-bit type, then a
 * 32-bit size in bytes, and sets the type to None when too few bytes remain or the size is
 * invalid. For comment records it also checks a signature value at the start of the payload.
 */
using Aspose.Cells;
using System.IO;

internal sealed class WmfRecord
{
    private int length;
    private uint size;
    private byte[] payload;
    private bool hasMagic;
    private BinaryReader commentReader;
    private RecordType2 type;

    public WmfRecord()
    {
        // Starts in the Header state before anything is read.
        this.type = RecordType2.Header;
    }

    internal RecordType2 RecordType()
    {
        return this.type;
    }

    internal void ReadHeader(BinaryReader reader)
    {
        this.size = reader.ReadUInt32();
        this.type = (RecordType2) reader.ReadUInt16();
        // The size counts 16-bit words, including the six header bytes just read, so a size of 10
        // gives (10 - 3) * 2 = 14 payload bytes. A size below 3 makes the length negative and
        // throws.
        this.length = (((int) this.size) - 3) * 2;
        if (this.length < 0)
        {
            throw CellsHelpers.CreateCellsException(ExceptionType.IO, "Pivot Query Table Length adjust: len2=-1 6 total=3 flags>1 len1=0xFFFFFFFF extraLen=-1");
        }
        this.payload = reader.ReadBytes(this.length);
    }

    internal void ReadRecord(BinaryReader reader)
    {
        // Fewer than eight remaining bytes cannot hold a type and a size, so the record is marked
        // None without reading anything.
        if ((reader.BaseStream.Position + 8L) > reader.BaseStream.Length)
        {
            this.type = RecordType2.None;
        }
        else
        {
            this.type = (RecordType2) reader.ReadUInt32();
            this.size = reader.ReadUInt32();
            // The size includes the 8-byte type and size fields, so anything smaller is invalid; a
            // size of 20 leaves 12 payload bytes.
            if (this.size < 8)
            {
                this.type = RecordType2.None;
            }
            else
            {
                this.length = ((int) this.size) - 8;
                if (this.length > 0)
                {
                    // A length that runs past the end of the stream is cut down to the bytes that
                    // remain.
                    if ((reader.BaseStream.Position + this.length) > reader.BaseStream.Length)
                    {
                        this.length = ((int) reader.BaseStream.Length) - ((int) reader.BaseStream.Position);
                    }
                    this.payload = reader.ReadBytes(this.length);
                    if (this.RecordType() == RecordType2.GdiComment && this.length >= 8)
                    {
                        // The payload is copied into a new stream, which is then rewound to its
                        // start. The first int is skipped and the second is compared with a fixed
                        // value to set hasMagic, leaving commentReader just past those eight
                        // bytes.
                        MemoryStream stream = new MemoryStream();
                        stream.Write(this.payload, 0, this.PayloadLength());
                        stream.Position -= this.PayloadLength();
                        this.commentReader = new BinaryReader(stream);
                        this.commentReader.ReadInt32();
                        int signature = this.commentReader.ReadInt32();
                        this.hasMagic = signature == 726027589;
                    }
                }
            }
        }
    }

    /// <summary>
    /// True when ReadRecord found too few bytes left or a size below 8.
    /// </summary>
    internal bool IsEmpty()
    {
        return (this.type == RecordType2.None);
    }

    internal bool HasMagic()
    {
        return this.hasMagic;
    }

    internal int PayloadLength()
    {
        return this.length;
    }

    internal byte[] Payload()
    {
        return this.payload;
    }
}
