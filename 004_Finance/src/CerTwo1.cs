/*
 * Provides in-memory and offset stream helpers, a sector allocation table read from and written
 * back to a 512-byte-sector file, a per-cell set of border formats, and a writer for the top-level
 * workbook document of an export session. MemoryBuffer keeps a byte array with an origin, a
 * logical end and a capacity; Position, Length and Seek2 are measured from that origin.
 * OffsetStream does the same over another stream, whose position at construction becomes zero.
 * CompoundFileWriter reads its entries through the header's sector chain in LoadFatSectors, and
 * Save writes them back and updates the header count that LoadFatSectors reads. SummaryWriter
 * picks empty, single-sheet or multi-file output in its constructor from the session's selected
 * entries, and Write then calls its helpers in a fixed order against one CommandWriter.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
/// <summary>
/// Seekable stream over a byte array whose live data spans buffer[origin..length). Only the
/// parameterless and size constructors set expandable, so only those buffers can grow; an array
/// passed in keeps its size. Position may be moved past length: reads there return nothing, and the
/// next write zero-fills the gap.
/// </summary>
internal sealed class MemoryBuffer : CustomStream, IDisposable
{
    /// <summary>
    /// A caller's array is stored directly, not copied, so writes through this stream change that
    /// array.
    /// </summary>
    private byte[] buffer;
    /// <summary>
    /// Array index that counts as stream position zero; only the windowed constructor sets it above
    /// zero.
    /// </summary>
    private int origin;
    private int position;
    /// <summary>
    /// Raw end index into buffer, not a count; Length reports length minus origin.
    /// </summary>
    private int length;
    /// <summary>
    /// For a windowed buffer this is index + count, so the stream never reaches array bytes past
    /// the window.
    /// </summary>
    private int capacity;
    /// <summary>
    /// SetCapacity throws when this is false, so writing past capacity on a fixed buffer fails
    /// inside EnsureCapacity.
    /// </summary>
    private bool expandable;
    private bool writable;
    /// <summary>
    /// Cleared by Dispose2; most members throw when it is false.
    /// </summary>
    private bool isOpen;
    private bool disposed;
    public MemoryBuffer() : this(0)
    {
    }
    public MemoryBuffer(int size)
    {
        // Zero is allowed and gives an empty array; the first write then grows it to at least 256
        // bytes.
        if (size < 0)
        {
            throw new ArgumentOutOfRangeException();
        }
        buffer = new byte[size];
        capacity = size;
        expandable = true;
        writable = true;
        origin = 0;
        isOpen = true;
    }
    public MemoryBuffer(byte[] data) : this(data, true)
    {
    }
    /// <summary>
    /// Wraps the whole array with length equal to its size, so its bytes are readable at once;
    /// expandable stays false, so writing past the end throws.
    /// </summary>
    public MemoryBuffer(byte[] data, bool canWrite)
    {
        if (data == null)
        {
            throw new ArgumentNullException();
        }
        buffer = data;
        length = capacity = data.Length;
        writable = canWrite;
        origin = 0;
        isOpen = true;
    }
    public MemoryBuffer(byte[] data, int index, int count) : this(data, index, count, true)
    {
    }
    /// <summary>
    /// Window over part of the array. Example: a 100-byte array with index 10 and count 20 gives
    /// origin = position = 10 and length = capacity = 30, so Length is 20 and Position is 0.
    /// </summary>
    public MemoryBuffer(byte[] data, int index, int count, bool canWrite)
    {
        if (data == null)
        {
            throw new ArgumentNullException();
        }
        if (index < 0)
        {
            throw new ArgumentOutOfRangeException();
        }
        if (count < 0)
        {
            throw new ArgumentOutOfRangeException();
        }
        // Written as a subtraction so large index and count values cannot overflow in the check.
        if (data.Length - index < count)
        {
            throw new ArgumentException();
        }
        buffer = data;
        origin = position = index;
        length = capacity = index + count;
        writable = canWrite;
        expandable = false;
        isOpen = true;
    }
    public override bool CanRead
    {
        get
        {
            return isOpen;
        }
    }
    public override bool CanSeek
    {
        get
        {
            return isOpen;
        }
    }
    public override bool CanWrite
    {
        get
        {
            return writable;
        }
    }
    /// <summary>
    /// The flags are reset only when disposing is true; the array is kept, so ToArray and
    /// GetBuffer, which skip the isOpen check, still return data afterwards.
    /// </summary>
    protected override void Dispose2(bool disposing)
    {
        if (!disposed)
        {
            if (disposing)
            {
                isOpen = false;
                writable = false;
                expandable = false;
            }
            disposed = true;
        }
    }
    /// <summary>
    /// Returns true only when it reallocated; Write, WriteByte and Truncate use that to skip
    /// zero-filling, since a new array is already zeroed. The new size is the largest of the
    /// request, 256 and twice the current capacity: capacity 0 needing 10 gives 256, capacity 300
    /// needing 301 gives 600.
    /// </summary>
    private bool EnsureCapacity(int value)
    {
        if (value < 0)
        {
            throw new IOException();
        }
        if (value > capacity)
        {
            int newCapacity = value;
            if (newCapacity < 256)
            {
                newCapacity = 256;
            }
            if (newCapacity < capacity * 2)
            {
                newCapacity = capacity * 2;
            }
            SetCapacity(newCapacity);
            return true;
        }
        return false;
    }
    public override void Flush()
    {
    }
    /// <summary>
    /// Returns the backing array itself, including any bytes before origin and after length.
    /// </summary>
    internal byte[] GetBuffer()
    {
        return buffer;
    }
    /// <summary>
    /// Gives raw array indexes, not origin-relative values: start is origin and end is length.
    /// </summary>
    internal void GetRange(out int start, out int end)
    {
        if (!isOpen)
        {
            throw new Exception();
        }
        start = origin;
        end = length;
    }
    internal int CurrentPosition()
    {
        if (!isOpen)
        {
            throw new Exception();
        }
        return position;
    }
    /// <summary>
    /// Moves forward by at most the bytes left and returns how many were passed. Example: length
    /// 30, position 25, Skip(10) moves 5; with position already past length it moves 0.
    /// </summary>
    public int Skip(int count)
    {
        if (!isOpen)
        {
            throw new Exception();
        }
        int skipped = length - position;
        if (skipped > count)
        {
            skipped = count;
        }
        if (skipped < 0)
        {
            skipped = 0;
        }
        position += skipped;
        return skipped;
    }
    public int GetCapacity()
    {
        if (!isOpen)
        {
            throw new Exception();
        }
        return capacity - origin;
    }
    /// <summary>
    /// Setting the current capacity is a no-op even on a fixed buffer. A new array receives bytes 0
    /// through length, so any bytes before origin are kept as well; a value of 0 leaves buffer
    /// null.
    /// </summary>
    public void SetCapacity(int value)
    {
        if (!isOpen)
        {
            throw new Exception();
        }
        if (value != capacity)
        {
            if (!expandable)
            {
                throw new Exception();
            }
            if (value < length)
            {
                throw new ArgumentOutOfRangeException();
            }
            if (value > 0)
            {
                byte[] newBuffer = new byte[value];
                if (length > 0)
                {
                    Buffer.BlockCopy(buffer, 0, newBuffer, 0, length);
                }
                buffer = newBuffer;
            }
            else
            {
                buffer = null;
            }
            capacity = value;
        }
    }
    public override long Length
    {
        get
        {
            if (!isOpen)
            {
                throw new Exception();
            }
            return (long)(length - origin);
        }
    }
    public override long Position
    {
        get
        {
            if (!isOpen)
            {
                throw new Exception();
            }
            return (long)(position - origin);
        }
        set
        {
            if (!isOpen)
            {
                throw new Exception();
            }
            if (value < 0L)
            {
                throw new ArgumentOutOfRangeException();
            }
            // The position is not limited by length, only by int range.
            if (value > (long)int.MaxValue)
            {
                throw new ArgumentOutOfRangeException();
            }
            position = origin + (int)value;
        }
    }
    /// <summary>
    /// Copies up to count bytes from the current position and advances by the number copied;
    /// returns 0 at or past the end rather than throwing.
    /// </summary>
    public override int Read(byte[] data, int offset, int count)
    {
        if (!isOpen)
        {
            throw new Exception();
        }
        if (data == null)
        {
            throw new ArgumentNullException();
        }
        if (offset < 0)
        {
            throw new ArgumentOutOfRangeException();
        }
        if (count < 0)
        {
            throw new ArgumentOutOfRangeException();
        }
        if (data.Length - offset < count)
        {
            throw new ArgumentException();
        }
        int available = length - position;
        if (available > count)
        {
            available = count;
        }
        if (available <= 0)
        {
            return 0;
        }
        // Both branches copy the same bytes; the loop runs from the last byte down to the first.
        if (available <= 8)
        {
            int i = available;
            while (--i >= 0)
            {
                data[offset + i] = buffer[position + i];
            }
        }
        else
        {
            Buffer.BlockCopy(buffer, position, data, offset, available);
        }
        position += available;
        return available;
    }
    public override int ReadByte()
    {
        if (!isOpen)
        {
            throw new Exception();
        }
        if (position >= length)
        {
            return -1;
        }
        return (int)buffer[position++];
    }
    /// <summary>
    /// seekOrigin is an int matched against the SeekOrigin values, and any other value throws
    /// ArgumentException. Every case refuses a target before origin with IOException but allows one
    /// past length. Example: origin 10, length 30, Seek2(-5, End) sets position 25 and returns 15.
    /// </summary>
    public override long Seek2(long offset, int seekOrigin)
    {
        if (!isOpen)
        {
            throw new Exception();
        }
        // Only the upper bound is checked here; the lower bound depends on the origin case below.
        if (offset > (long)int.MaxValue)
        {
            throw new ArgumentOutOfRangeException();
        }
        switch (seekOrigin)
        {
            case (int)SeekOrigin.Begin:
            {
                if (offset < 0L)
                {
                    throw new IOException();
                }
                position = origin + (int)offset;
                break;
            }
            case (int)SeekOrigin.Current:
            {
                if (offset + (long)position < (long)origin)
                {
                    throw new IOException();
                }
                position += (int)offset;
                break;
            }
            case (int)SeekOrigin.End:
            {
                if ((long)length + offset < (long)origin)
                {
                    throw new IOException();
                }
                position = length + (int)offset;
                break;
            }
            default:
            {
                throw new ArgumentException();
            }
        }
        return (long)(position - origin);
    }
    /// <summary>
    /// Sets the logical length to origin + value; checks writable rather than isOpen, and writable
    /// is also cleared by disposal. When growing without reallocation, the bytes between the old
    /// and new end are zeroed so earlier data cannot reappear; the position is pulled back if it
    /// lies past the new end.
    /// </summary>
    public override void Truncate(long value)
    {
        if (!writable)
        {
            throw new Exception();
        }
        if (value > (long)int.MaxValue)
        {
            throw new ArgumentOutOfRangeException();
        }
        if (value < 0L || value > (long)(int.MaxValue - origin))
        {
            throw new ArgumentOutOfRangeException();
        }
        int newLength = origin + (int)value;
        if (!EnsureCapacity(newLength) && newLength > length)
        {
            Array.Clear(buffer, length, newLength - length);
        }
        length = newLength;
        if (position > newLength)
        {
            position = newLength;
        }
    }
    /// <summary>
    /// Copies only the window from origin to length into a new array; the position is unchanged.
    /// </summary>
    public byte[] ToArray()
    {
        byte[] result = new byte[length - origin];
        Buffer.BlockCopy(buffer, origin, result, 0, length - origin);
        return result;
    }
    /// <summary>
    /// Copies count bytes at the current position, growing length when the write ends past it, and
    /// leaves the position just after the written bytes.
    /// </summary>
    public override void Write(byte[] data, int offset, int count)
    {
        if (!isOpen)
        {
            throw new Exception();
        }
        if (!writable)
        {
            throw new Exception();
        }
        if (data == null)
        {
            throw new ArgumentNullException();
        }
        if (offset < 0)
        {
            throw new ArgumentOutOfRangeException();
        }
        if (count < 0)
        {
            throw new ArgumentOutOfRangeException();
        }
        if (data.Length - offset < count)
        {
            throw new ArgumentException();
        }
        int end = position + count;
        // A negative end means position + count overflowed int.
        if (end < 0)
        {
            throw new IOException();
        }
        if (end > length)
        {
            // Example: length 10, position 15, count 3 gives end 18 and mustClear true; without
            // reallocation bytes 10 to 17 are zeroed, then 15 to 17 are overwritten, so the gap 10
            // to 14 reads as zeros.
            bool mustClear = position > length;
            if (end > capacity && EnsureCapacity(end))
            {
                mustClear = false;
            }
            if (mustClear)
            {
                Array.Clear(buffer, length, end - length);
            }
            length = end;
        }
        if (count <= 8)
        {
            int i = count;
            while (--i >= 0)
            {
                buffer[position + i] = data[offset + i];
            }
        }
        else
        {
            Buffer.BlockCopy(data, offset, buffer, position, count);
        }
        position = end;
    }
    /// <summary>
    /// Same growth rule as Write for one byte. Example: length 4, position 6 gives a new length of
    /// 7, and only bytes 4 and 5 are zeroed, since byte 6 is written next.
    /// </summary>
    public override void WriteByte(byte value)
    {
        if (!isOpen)
        {
            throw new Exception();
        }
        if (!writable)
        {
            throw new Exception();
        }
        if (position >= length)
        {
            int newLength = position + 1;
            bool mustClear = position > length;
            if (newLength >= capacity && EnsureCapacity(newLength))
            {
                mustClear = false;
            }
            if (mustClear)
            {
                Array.Clear(buffer, length, position - length);
            }
            length = newLength;
        }
        buffer[position++] = value;
    }
    /// <summary>
    /// Sends only the window from origin to length and does not move this stream's position.
    /// </summary>
    public void WriteTo(Stream target)
    {
        if (!isOpen)
        {
            throw new Exception();
        }
        if (target == null)
        {
            throw new ArgumentNullException();
        }
        target.Write(buffer, origin, length - origin);
    }
    /// <summary>
    /// The position moves forward by 4 before the bounds check; when fewer than 4 bytes remain it
    /// is set to length and an exception follows, so a failed read still consumes the remaining
    /// bytes.
    /// </summary>
    internal int ReadInt32BigEndian()
    {
        if (!isOpen)
        {
            throw new Exception();
        }
        int next;
        position = next = position + 4;
        int end = next;
        if (end > length)
        {
            position = length;
            throw new Exception();
        }
        return (int)((uint)buffer[end - 1] << 24 | (uint)buffer[end - 2] << 8 | (uint)buffer[end - 3] << 16 | (uint)buffer[end - 4]);
    }
}
/// <summary>
/// Sector allocation table kept as a list of uint entries in the UIntBuffer base, loaded from and
/// saved to the shared stream with positions taken from the header.
/// </summary>
internal sealed class CompoundFileWriter : UIntBuffer
{
    private readonly Stream stream;
    private readonly FileHeader header;
    internal CompoundFileWriter(Stream target, FileHeader fileHeader)
    {
        stream = target;
        header = fileHeader;
    }
    /// <summary>
    /// header.SecondOffset gives the number of table sectors, and SectorChain supplies their sector
    /// numbers in order. Each 512-byte sector holds 128 four-byte entries, which are appended in
    /// chain order, so entry n sits in sector n / 128.
    /// </summary>
    internal void LoadFatSectors()
    {
        byte[] sector;
        BinaryReader reader;
        UIntBuffer chain = SectorChain.ReadSectorChain(stream, header.SecondOffset, header.ReservedCount, header.TrailerOffset);
        sector = new byte[512];
        // The reader wraps the single sector array, so each new sector read into that array is
        // parsed by rewinding the reader to 0. The Unicode encoding affects only character reads,
        // not ReadUInt32.
        reader = new BinaryReader(new MemoryStream(sector), Encoding.Unicode);
        for (uint i = 0u; (long)i < header.SecondOffset; i += 1u)
        {
            // SectorToOffset turns the chain's sector number into a byte offset in the stream.
            stream.Seek(SectorConverter.SectorToOffset(chain[i], true), SeekOrigin.Begin);
            stream.Read(sector, 0, 512);
            reader.BaseStream.Seek(0L, SeekOrigin.Begin);
            for (int j = 0; j < 128; j++)
            {
                Add(reader.ReadUInt32());
            }
        }
    }
    /// <summary>
    /// Calls to this method are left out of builds that do not define the DEBUG symbol. It writes
    /// one formatted line per entry, passing the index and the entry value twice.
    /// </summary>
    [Conditional("DEBUG")]
    internal void DumpSectors()
    {
        using (StreamWriter writer = new StreamWriter(StringTable2.fmp(1901456630)))
        {
            for (uint i = 0u; (long)i < Count(); i += 1u)
            {
                writer.WriteLine(string.Format(StringTable2.fmp(1901456615), i, this[i], this[i]));
            }
        }
    }
    /// <summary>
    /// The entries are written at the stream's current position, and chainStart is the sector they
    /// begin in. Reserved marker entries for the sectors the table itself occupies are appended
    /// after them, the header count is updated, the output is padded to a sector boundary, and the
    /// chain for those sectors is written from chainStart. LoadFatSectors later reads back the same
    /// header.SecondOffset count.
    /// </summary>
    internal void Save()
    {
        int fatSectorCount;
        BinaryWriter writer;
        int entryCount, i, extraCount, j, k;
        MemoryStream data = ToStream();
        writer = new BinaryWriter(stream, Encoding.Unicode);
        uint chainStart = SectorConverter.OffsetToSector(stream.Position, true);
        entryCount = Count();
        fatSectorCount = Checks.ewq(entryCount, 128);
        // The count is worked out again with the marker entries included, since they take table
        // slots too.
        fatSectorCount = Checks.ewq(entryCount + fatSectorCount, 128);
        stream.Write(data.GetBuffer(), 0, (int)data.Length);
        for (i = 0; i < fatSectorCount; i++)
        {
            writer.Write(4294967293u);
        }
        int sectorCount;
        sectorCount = Checks.ewq(entryCount + fatSectorCount, 128);
        // Once the table needs more than 109 sectors, extra entries sized from the remainder with
        // 127 are written in two groups, and the sector count is computed again to include them.
        if (sectorCount > 109)
        {
            extraCount = Checks.ewq(sectorCount - 109, 127);
            for (j = 0; j < extraCount; j++)
            {
                writer.Write(4294967293u);
            }
            for (k = 0; k < extraCount; k++)
            {
                writer.Write(4294967292u);
            }
            sectorCount = Checks.ewq(entryCount + fatSectorCount + extraCount, 128);
        }
        // Set before WriteSectorChain, which receives the header.
        header.SecondOffset = sectorCount;
        SectorConverter.PadToSector(writer);
        SectorChain.WriteSectorChain(stream, chainStart, sectorCount, header);
    }
}
/// <summary>
/// Base type that stores an integer type code fixed at construction; GetDescription returns an
/// empty string unless a subclass overrides it.
/// </summary>
internal abstract class ElementBase
{
    private int typeCode;
    public ElementBase(int code)
    {
        typeCode = code;
    }
    public static int Zero = 0;
    public static int One = 1;
    public int GetTypeCode()
    {
        return typeCode;
    }
    public virtual string GetDescription()
    {
        return string.Empty;
    }
}
/// <summary>
/// Border formats for one cell in eight slots: 0 Border, 1 Interior, 2 Horizontal, 3 FirstLine, 4
/// SecondLine, 5 Vertical, 6 DiagonalDown, 7 Diagonal.
/// </summary>
internal sealed class CellBorders
{
    private Cell2 owner;
    private BorderFormat[] borders;
    /// <summary>
    /// Slots 0 to 5 are always filled here, so code indexing them never checks for null; slots 6
    /// and 7 stay null until the indexer, a setter or CopyFrom fills them.
    /// </summary>
    internal CellBorders(Cell2 cell)
    {
        owner = cell;
        borders = new BorderFormat[8];
        for (int i = 0; i < 6; i++)
        {
            BorderFormat border = new BorderFormat(this);
            int slot = i;
            switch (slot)
            {
                case 0:
                {
                    border.Edges(BorderIndex.Border);
                    break;
                }
                case 1:
                {
                    border.Edges(BorderIndex.Interior);
                    break;
                }
                case 2:
                {
                    border.Edges(BorderIndex.Horizontal);
                    break;
                }
                case 3:
                {
                    border.Edges(BorderIndex.FirstLine);
                    break;
                }
                case 4:
                {
                    border.Edges(BorderIndex.SecondLine);
                    break;
                }
                case 5:
                {
                    border.Edges(BorderIndex.Vertical);
                    break;
                }
            }
            borders[i] = border;
        }
    }
    internal Cell2 GetOwner()
    {
        return owner;
    }
    internal BorderFormat GetDiagonalDown()
    {
        return borders[6];
    }
    internal void SetDiagonalDown(BorderFormat border)
    {
        borders[6] = border;
    }
    internal BorderFormat GetDiagonalUp()
    {
        return borders[7];
    }
    internal void SetDiagonalUp(BorderFormat border)
    {
        borders[7] = border;
    }
    /// <summary>
    /// Reading a diagonal creates its format on first access, so the getter can change the object;
    /// an index not listed returns null.
    /// </summary>
    public BorderFormat this[BorderIndex index]
    {
        get
        {
            switch (index)
            {
                case BorderIndex.FirstLine:
                {
                    return borders[3];
                }
                case BorderIndex.SecondLine:
                {
                    return borders[4];
                }
                case BorderIndex.Vertical:
                {
                    return borders[5];
                }
                case BorderIndex.Border:
                {
                    return borders[0];
                }
                case BorderIndex.Interior:
                {
                    return borders[1];
                }
                case BorderIndex.Horizontal:
                {
                    return borders[2];
                }
                case BorderIndex.DiagonalDown:
                {
                    if (borders[6] == null)
                    {
                        borders[6] = new BorderFormat(this, BorderIndex.DiagonalDown);
                    }
                    return borders[6];
                }
                case BorderIndex.Diagonal:
                {
                    if (borders[7] == null)
                    {
                        borders[7] = new BorderFormat(this, BorderIndex.Diagonal);
                    }
                    return borders[7];
                }
                default:
                {
                    return null;
                }
            }
        }
    }
    /// <summary>
    /// True when any slot has a line style other than None; the diagonal slots are checked only
    /// when they exist.
    /// </summary>
    internal bool HasAnyEdge()
    {
        return borders[0].LineStyle() != BorderStyle.None || borders[1].LineStyle() != BorderStyle.None || borders[2].LineStyle() != BorderStyle.None || borders[3].LineStyle() != BorderStyle.None || borders[4].LineStyle() != BorderStyle.None || borders[5].LineStyle() != BorderStyle.None || (borders[6] != null && borders[6].LineStyle() != BorderStyle.None) || (borders[7] != null && borders[7].LineStyle() != BorderStyle.None);
    }
    /// <summary>
    /// A null other counts as equal when this cell has no edge set. Only slots 0 to 5 are compared:
    /// styles must match, and colors are compared through DiffersDeep with both sessions only when
    /// the style is not None.
    /// </summary>
    internal bool IsSameAs(CellBorders other, DocumentSession first, DocumentSession second)
    {
        if (other == null)
        {
            return !HasAnyEdge();
        }
        for (int i = 0; i < 6; i++)
        {
            BorderFormat mine = borders[i];
            BorderFormat theirs = other.borders[i];
            if (mine.LineStyle() != theirs.LineStyle())
            {
                return false;
            }
            if (mine.LineStyle() != BorderStyle.None && mine.colorSettings.DiffersDeep(theirs.colorSettings, first, second))
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Applies to slots 0 to 5 only; any diagonal formats keep their color.
    /// </summary>
    public void SetColor(Color color)
    {
        for (int i = 0; i < 6; i++)
        {
            BorderFormat border = borders[i];
            border.Color(color);
        }
    }
    public void SetStyle(BorderStyle style)
    {
        for (int i = 0; i < 6; i++)
        {
            BorderFormat border = borders[i];
            border.LineStyle(style);
        }
    }
    /// <summary>
    /// Prefers the Horizontal slot and falls back to Interior when Horizontal has no line, even if
    /// Interior has none either.
    /// </summary>
    public Color GetEdgeColor()
    {
        if (borders[2].LineStyle() == BorderStyle.None)
        {
            return borders[1].Color();
        }
        return borders[2].Color();
    }
    /// <summary>
    /// An empty color or black is stored as automatic instead of an RGB value. One ColorStyle
    /// object is assigned to both slots, so a later change through either slot's colorSettings
    /// shows in the other.
    /// </summary>
    public void SetEdgeColor(Color color)
    {
        ColorStyle style = new ColorStyle(false);
        if (color.IsEmpty || color == Color.Black)
        {
            style.SetAutomatic(true);
        }
        else
        {
            style.SetKind(ColorKind.Rgb, color.ToArgb());
        }
        borders[1].colorSettings = style;
        borders[2].colorSettings = style;
    }
    /// <summary>
    /// Same choice between Horizontal and Interior as GetEdgeColor, returning the shared color
    /// settings object.
    /// </summary>
    internal ColorStyle GetEdgePen()
    {
        if (borders[2].LineStyle() == BorderStyle.None)
        {
            return borders[1].colorSettings;
        }
        return borders[2].colorSettings;
    }
    public BorderStyle GetEdgeStyle()
    {
        if (borders[2].LineStyle() == BorderStyle.None)
        {
            return borders[1].LineStyle();
        }
        return borders[2].LineStyle();
    }
    public void SetEdgeStyle(BorderStyle style)
    {
        borders[1].LineStyle(style);
        borders[2].LineStyle(style);
    }
    /// <summary>
    /// Bit 1 stands for an Interior line and bit 2 for a Horizontal line: both present gives 3,
    /// Horizontal alone gives 2, and neither gives 0.
    /// </summary>
    internal byte GetEdgeMask()
    {
        BorderFormat first = this[BorderIndex.Interior];
        BorderFormat second = this[BorderIndex.Horizontal];
        if (first.LineStyle() != BorderStyle.None)
        {
            if (second.LineStyle() != BorderStyle.None)
            {
                return 3;
            }
            return 1;
        }
        else
        {
            if (second.LineStyle() != BorderStyle.None)
            {
                return 2;
            }
            return 0;
        }
    }
    /// <summary>
    /// Slots 0 to 5 are copied into the existing objects, so references to them stay valid. A
    /// diagonal is replaced with a new copy only when the source has one; otherwise this cell's own
    /// diagonal is kept.
    /// </summary>
    internal void CopyFrom(CellBorders source)
    {
        for (int i = 0; i < 6; i++)
        {
            BorderFormat from = source.borders[i];
            BorderFormat to = this.borders[i];
            to.CopyFrom(from);
        }
        for (int j = 6; j < 8; j++)
        {
            if (source.borders[j] != null)
            {
                this.borders[j] = new BorderFormat(this);
                this.borders[j].CopyFrom(source.borders[j]);
            }
        }
    }
}
/// <summary>
/// Writes the top-level workbook document for an export session; the mode and the active position
/// are fixed in the constructor and read by every helper.
/// </summary>
internal sealed class SummaryWriter
{
    private DocumentSession document;
    private int activeSheet;
    private int visibleCount;
    private Worksheet2 sheet;
    private SheetExporter exporter;
    private bool isEmpty;
    private ArchiveSession session;
    /// <summary>
    /// Exactly one selected entry sets sheet and exporter; none sets isEmpty; more than one sets
    /// neither. activeSheet is the position within the selection whose SheetIndex matches the
    /// workbook's active index; example: sheet indexes 2, 5, 7 with active 5 give 1. With no match
    /// it stays 0, and with several the last wins.
    /// </summary>
    internal SummaryWriter(ArchiveSession archiveSession)
    {
        session = archiveSession;
        document = session.archive;
        int count = session.selectedEntries.Count;
        if (count == 1)
        {
            sheet = (Worksheet2)session.selectedEntries[0];
            exporter = new SheetExporter(archiveSession, -1);
        }
        else
        {
            if (count == 0)
            {
                isEmpty = true;
            }
        }
        int activeIndex = document.GetItems().GetActiveIndex();
        for (int i = 0; i < count; i++)
        {
            Worksheet2 current = (Worksheet2)session.selectedEntries[i];
            if (current.IsVisible())
            {
                visibleCount++;
            }
            if (current.SheetIndex() == activeIndex)
            {
                activeSheet = i;
            }
        }
    }
    /// <summary>
    /// Empty sessions go through WriteEmpty only. The single-file branches use sheet and exporter,
    /// which the constructor sets only when exactly one entry is selected. The finally block calls
    /// ebi when the session has no stream, even if a helper throws.
    /// </summary>
    internal void Write()
    {
        CommandWriter writer = session.GetSourceFile();
        try
        {
            if (isEmpty)
            {
                WriteEmpty(writer);
                return;
            }
            writer.ebf(true);
            writer.ebj();
            writer.ebg();
            writer.ebg(session.HasMultipleFiles());
            WriteLinks(writer);
            WriteTitle(writer);
            WriteProperties(writer);
            if (session.HasMultipleFiles())
            {
                WriteFrameScript(writer);
            }
            else
            {
                WriteModules(writer);
            }
            WriteWorkbook(writer);
            writer.ebh();
            if (session.HasMultipleFiles())
            {
                WriteFrameset(writer);
            }
            else
            {
                exporter.ExportBody(writer);
            }
            writer.ebf();
            writer.ebj();
            writer.ebk();
        }
        finally
        {
            if (!session.HasStream() && writer != null)
            {
                writer.ebi();
            }
        }
    }
    private void WriteEmpty(CommandWriter writer)
    {
        writer.ebf(true);
        writer.ebj();
        writer.ebg();
        writer.ebg(false);
        WriteTitle(writer);
        WriteProperties(writer);
        writer.ebh();
        writer.ebg(StringTable2.fmp(1901514628));
        writer.ebg(StringTable2.fmp(1901514664));
        writer.ebg(StringTable2.fmp(1901514564));
        writer.ebf();
        writer.ebj();
        writer.ebi();
    }
    /// <summary>
    /// Writes nothing when the session has no output name.
    /// </summary>
    private void WriteTitle(CommandWriter writer)
    {
        if (session.outputName == null || session.outputName.Length == 0)
        {
            return;
        }
        string line = StringTable2.fmp(1901514610) + session.outputName + StringTable2.fmp(1901514592);
        writer.ebg(line);
    }
    private void WriteModules(CommandWriter writer)
    {
        writer.ebg(StringTable2.fmp(1901514513));
        writer.ebg(StringTable2.fmp(1901514527));
        writer.ebg(StringTable2.fmp(1901514511));
        writer.ebg(StringTable2.fmp(1901514461));
        writer.ebj();
        ModuleDumper dumper = new ModuleDumper(session);
        dumper.WriteModule(writer);
        writer.ebg(StringTable2.fmp(1901514474));
        writer.ebg(StringTable2.fmp(1901514388));
    }
    private void WriteLinks(CommandWriter writer)
    {
        writer.ebg(StringTable2.fmp(1901514373) + session.folderName + StringTable2.fmp(1901514404));
        writer.ebg(StringTable2.fmp(1901514330) + session.folderName + StringTable2.fmp(1901514336));
        writer.ebg(StringTable2.fmp(1901514262) + session.folderName + StringTable2.fmp(1901514303));
    }
    /// <summary>
    /// Each catalog value is written only when present: non-empty text, a number above zero, or a
    /// date later than DateTime.MinValue. Text is XML-escaped, and dates use one fixed format with
    /// the invariant culture, so output does not depend on the machine's culture.
    /// </summary>
    private void WriteProperties(CommandWriter writer)
    {
        writer.ebg(StringTable2.fmp(1901514194));
        writer.ebg(StringTable2.fmp(1901514227));
        string text;
        int number;
        ElementCatalog catalog = session.archive.GetItems().GetDataSource();
        text = catalog.Kind();
        if (text.Length > 0)
        {
            writer.ebg(StringTable2.fmp(1901514129) + TextEscaper.EscapeXml(text) + StringTable2.fmp(1901514115));
        }
        text = catalog.ElementType();
        if (text.Length > 0)
        {
            writer.ebg(StringTable2.fmp(1901514162) + TextEscaper.EscapeXml(text) + StringTable2.fmp(1901514150));
        }
        text = catalog.Title();
        if (text.Length > 0)
        {
            writer.ebg(StringTable2.fmp(1901514075) + TextEscaper.EscapeXml(text) + StringTable2.fmp(1901514060));
        }
        text = catalog.Prefix();
        if (text.Length > 0)
        {
            writer.ebg(StringTable2.fmp(1901514110) + TextEscaper.EscapeXml(text) + StringTable2.fmp(1901514005));
        }
        number = catalog.Depth();
        if (number > 0)
        {
            writer.ebg(StringTable2.fmp(1901513993) + NumberFormatter.eex(number) + StringTable2.fmp(1901514044));
        }
        DateTime date;
        double weight = catalog.Weight();
        if (weight > 0.0)
        {
            writer.ebg(StringTable2.fmp(1901513936) + NumberFormatter.eex(weight) + StringTable2.fmp(1901513926));
        }
        date = catalog.EndDate();
        if (date > DateTime.MinValue)
        {
            text = date.ToString(StringTable2.fmp(1901533986), CultureInfo.InvariantCulture);
            writer.ebg(StringTable2.fmp(1901513981) + text + StringTable2.fmp(1901513877));
        }
        date = catalog.StartDate();
        if (date > DateTime.MinValue)
        {
            text = date.ToString(StringTable2.fmp(1901533986), CultureInfo.InvariantCulture);
            writer.ebg(StringTable2.fmp(1901513866) + text + StringTable2.fmp(1901513918));
        }
        date = catalog.InstantDate();
        if (date > DateTime.MinValue)
        {
            text = date.ToString(StringTable2.fmp(1901533986), CultureInfo.InvariantCulture);
            writer.ebg(StringTable2.fmp(1901513811) + text + StringTable2.fmp(1901513801));
        }
        number = catalog.Order();
        if (number > 0)
        {
            writer.ebg(StringTable2.fmp(1901513852) + NumberFormatter.eex(number) + StringTable2.fmp(1901513838));
        }
        number = catalog.Digits();
        if (number > 0)
        {
            writer.ebg(StringTable2.fmp(1901513729) + NumberFormatter.eex(number) + StringTable2.fmp(1901513779));
        }
        number = catalog.Scale();
        if (number > 0)
        {
            writer.ebg(StringTable2.fmp(1901513762) + NumberFormatter.eex(number) + StringTable2.fmp(1901513691));
        }
        text = catalog.Role();
        if (text.Length > 0)
        {
            // Role is XML-escaped like the other text properties.
            writer.ebg(StringTable2.fmp(1901513713) + TextEscaper.EscapeXml(text) + StringTable2.fmp(1901513700));
        }
        text = catalog.Definition();
        if (text.Length > 0)
        {
            writer.ebg(StringTable2.fmp(1901513624) + TextEscaper.EscapeXml(text) + StringTable2.fmp(1901513612));
        }
        text = catalog.Authority();
        if (text.Length > 0)
        {
            writer.ebg(StringTable2.fmp(1901513633) + TextEscaper.EscapeXml(text) + StringTable2.fmp(1901513557));
        }
        number = catalog.Sequence();
        if (number > 0)
        {
            writer.ebg(StringTable2.fmp(1901513542) + NumberFormatter.eex(number) + StringTable2.fmp(1901513592));
        }
        number = catalog.Width();
        if (number > 0)
        {
            writer.ebg(StringTable2.fmp(1901513579) + NumberFormatter.eex(number) + StringTable2.fmp(1901513472));
        }
        number = catalog.Decimals();
        if (number > 0)
        {
            writer.ebg(StringTable2.fmp(1901513526) + NumberFormatter.eex(number) + StringTable2.fmp(1901513433));
        }
        writer.ebg(StringTable2.fmp(1901513465));
        writer.ebg(StringTable2.fmp(1901513367));
    }
    /// <summary>
    /// First writes one file line per visible sheet, numbered 1 to visibleCount, then one tab entry
    /// per visible sheet carrying its position j in the whole selection.
    /// </summary>
    private void WriteFrameScript(CommandWriter writer)
    {
        writer.ebg(StringTable2.fmp(1901513358));
        for (int i = 1; i <= visibleCount; i++)
        {
            writer.ebg(string.Concat(new string[]
            {
                StringTable2.fmp(1901513391),
                session.folderName,
                StringTable2.fmp(1901513292),
                TextEscaper.PadNumber(i, 3),
                StringTable2.fmp(1901513339)
            }));
        }
        writer.ebj();
        writer.ebg(StringTable2.fmp(1901513318));
        writer.ebj();
        writer.ebg(StringTable2.fmp(1901513217));
        writer.ebg(StringTable2.fmp(1901513252));
        writer.ebg(StringTable2.fmp(1901513169) + NumberFormatter.eex(visibleCount) + StringTable2.fmp(1901513157));
        writer.ebj();
        writer.ebg(StringTable2.fmp(1901513165));
        // Hidden sheets in the selection are left out of the tab list.
        for (int j = 0; j < session.selectedEntries.Count; j++)
        {
            Worksheet2 current = (Worksheet2)session.selectedEntries[j];
            if (!current.IsVisible())
            {
                // Only this hidden sheet is skipped. Later visible sheets are still listed.
                continue;
            }
            writer.ebg(string.Concat(new string[]
            {
                StringTable2.fmp(1901513109),
                NumberFormatter.eex(j),
                StringTable2.fmp(1901513092),
                TextEscaper.EscapeForm(current.Name()),
                StringTable2.fmp(1901513102)
            }));
        }
        writer.ebj();
        writer.ebj();
        writer.ebj();
        // Receives activeSheet, a position in the selection rather than a workbook sheet index.
        ReportWriter.apb(writer, activeSheet);
        writer.ebg(StringTable2.fmp(1901513145));
        writer.ebg(StringTable2.fmp(1901513129));
    }
    /// <summary>
    /// In multi-file mode every selected entry, hidden or not, gets an entry numbered from 1; in
    /// single-file mode the one sheet's name and exporter properties are written. The folder line
    /// appears only in multi-file mode.
    /// </summary>
    private void WriteWorkbook(CommandWriter writer)
    {
        writer.ebg(StringTable2.fmp(1901514194));
        writer.ebg(StringTable2.fmp(1901513048));
        writer.ebg(StringTable2.fmp(1901513075));
        if (session.HasMultipleFiles())
        {
            for (int i = 0; i < session.selectedEntries.Count; i++)
            {
                Worksheet2 current = (Worksheet2)session.selectedEntries[i];
                WriteSheetEntry(writer, current, i + 1);
            }
        }
        else
        {
            writer.ebg(StringTable2.fmp(1901513071));
            writer.ebg(StringTable2.fmp(1901512971) + EscapeName(sheet.Name()) + StringTable2.fmp(1901513020));
            exporter.WriteProperties(writer);
            writer.ebg(StringTable2.fmp(1901513004));
        }
        writer.ebg(StringTable2.fmp(1901512907));
        if (session.HasMultipleFiles())
        {
            writer.ebg(StringTable2.fmp(1901512934) + session.folderName + StringTable2.fmp(1901512837));
        }
        WriteWindowSettings(writer);
        writer.ebg(StringTable2.fmp(1901512892));
        writer.ebg(StringTable2.fmp(1901513367));
    }
    /// <summary>
    /// number is the 1-based file number that also appears in WriteFrameset's activeSheet + 1.
    /// </summary>
    private void WriteSheetEntry(CommandWriter writer, Worksheet2 current, int number)
    {
        writer.ebg(StringTable2.fmp(1901513071));
        writer.ebg(StringTable2.fmp(1901512971) + EscapeName(current.Name()) + StringTable2.fmp(1901513020));
        writer.ebg(string.Concat(new string[]
        {
            StringTable2.fmp(1901512790),
            session.folderName,
            StringTable2.fmp(1901513292),
            TextEscaper.PadNumber(number, 3),
            StringTable2.fmp(1901512826)
        }));
        writer.ebg(StringTable2.fmp(1901513004));
    }
    /// <summary>
    /// Writes five values from the workbook context plus activeSheet, then adds each of three lines
    /// only when the matching context flag is false.
    /// </summary>
    private void WriteWindowSettings(CommandWriter writer)
    {
        SheetCollection sheets = session.archive.GetItems();
        writer.ebg(StringTable2.fmp(1901512808) + NumberFormatter.eex(sheets.GetWorkbook().GetContext().mrt()) + StringTable2.fmp(1901512707));
        writer.ebg(StringTable2.fmp(1901512763) + NumberFormatter.eex(sheets.GetWorkbook().GetContext().mrs()) + StringTable2.fmp(1901524947));
        writer.ebg(StringTable2.fmp(1901524936) + NumberFormatter.eex(sheets.GetWorkbook().GetContext().mrq()) + StringTable2.fmp(1901524961));
        writer.ebg(StringTable2.fmp(1901524887) + NumberFormatter.eex(sheets.GetWorkbook().GetContext().mrr()) + StringTable2.fmp(1901524876));
        writer.ebg(StringTable2.fmp(1901524898));
        writer.ebg(StringTable2.fmp(1901524829) + NumberFormatter.eex(sheets.GetWorkbook().GetContext().mrp()) + StringTable2.fmp(1901524848));
        writer.ebg(StringTable2.fmp(1901524836) + NumberFormatter.eex(activeSheet) + StringTable2.fmp(1901524764));
        if (!sheets.GetWorkbook().GetContext().atm())
        {
            writer.ebg(StringTable2.fmp(1901524789));
        }
        if (!sheets.GetWorkbook().GetContext().atn())
        {
            writer.ebg(StringTable2.fmp(1901524696));
        }
        if (!sheets.GetWorkbook().GetContext().atl())
        {
            writer.ebg(StringTable2.fmp(1901524733));
        }
    }
    /// <summary>
    /// The first frame points at file number activeSheet + 1, matching the 1-based numbers given by
    /// WriteWorkbook.
    /// </summary>
    private void WriteFrameset(CommandWriter writer)
    {
        writer.ebg(StringTable2.fmp(1901524635));
        writer.ebg(string.Concat(new string[]
        {
            StringTable2.fmp(1901524555),
            session.folderName,
            StringTable2.fmp(1901513292),
            TextEscaper.PadNumber(activeSheet + 1, 3),
            StringTable2.fmp(1901524579)
        }));
        writer.ebg(StringTable2.fmp(1901524555) + session.folderName + StringTable2.fmp(1901524511));
        writer.ebg(StringTable2.fmp(1901524446));
        writer.ebg(StringTable2.fmp(1901524468));
        writer.ebg(StringTable2.fmp(1901524457));
        writer.ebg(StringTable2.fmp(1901524315));
        writer.ebg(StringTable2.fmp(1901524303));
        writer.ebg(StringTable2.fmp(1901524324));
    }
    /// <summary>
    /// Replaces every occurrence of one string-table value with another in the name; a null name
    /// throws.
    /// </summary>
    private string EscapeName(string name)
    {
        return name.Replace(StringTable2.fmp(1901583941), StringTable2.fmp(1901524250));
    }
}
/// <summary>
/// Read-only view of another stream in which the source's position at construction becomes position
/// zero.
/// </summary>
internal sealed class OffsetStream : Stream, IDisposable
{
    private long startOffset;
    private Stream inner;
    public OffsetStream(Stream source)
    {
        // Captured once; later moves of the source do not change this zero point.
        startOffset = source.Position;
        inner = source;
    }
    /// <summary>
    /// Passed straight through, so a read starts at the inner stream's current position and may run
    /// to its end.
    /// </summary>
    public override int Read(byte[] data, int offset, int count)
    {
        return inner.Read(data, offset, count);
    }
    public override void Write(byte[] data, int offset, int count)
    {
        throw new NotSupportedException();
    }
    public override bool CanRead
    {
        get
        {
            return inner.CanRead;
        }
    }
    public override bool CanSeek
    {
        get
        {
            return inner.CanSeek;
        }
    }
    public override bool CanWrite
    {
        get
        {
            return false;
        }
    }
    public override void Flush()
    {
        inner.Flush();
    }
    /// <summary>
    /// Example: inner length 500 with a start offset of 100 reports 400.
    /// </summary>
    public override long Length
    {
        get
        {
            return inner.Length - this.startOffset;
        }
    }
    public override long Position
    {
        get
        {
            return inner.Position - this.startOffset;
        }
        set
        {
            inner.Position = this.startOffset + value;
        }
    }
    /// <summary>
    /// Only a Begin seek is shifted by the start offset; Current and End offsets go through
    /// unchanged. Example: start offset 100, Seek(20, Begin) moves the inner stream to 120 and
    /// returns 20.
    /// </summary>
    public override long Seek(long offset, SeekOrigin origin)
    {
        long target = origin == SeekOrigin.Begin ? this.startOffset + offset : offset;
        return inner.Seek(target, origin) - this.startOffset;
    }
    public override void SetLength(long value)
    {
        throw new NotSupportedException();
    }
    /// <summary>
    /// Explicit Dispose goes through Close.
    /// </summary>
    void IDisposable.Dispose()
    {
        Close();
    }
    /// <summary>
    /// Stream.Close disposes only this wrapper; nothing here closes the inner stream, so its owner
    /// must close it.
    /// </summary>
    public override void Close()
    {
        base.Close();
    }
}
