using System;

///Provides methods to fill byte array data.
internal sealed partial class ByteStreamWriter2 : BigEndianTable {
  ///Creates empty memory stream of specified capacity.
  ///Capacity of buffer.
  public static ByteStreamWriter2 Create(int capacity) {
    ByteBuffer7 store = null;

    // A positive capacity gets a fixed array of that length; zero or negative gets a growable
    // buffer.
    if (capacity > 0) {
      store = new ByteArrayStore(capacity);
      store.SetLength(capacity);
    }
    else {
      store = new ByteBufferStream2();
    }

    return new ByteStreamWriter2(store);
  }

  ///Creates memory stream that is filled with given bytes.
  ///Array to create from.
  public static ByteStreamWriter2 Create(byte[] bytes) {
    return new ByteStreamWriter2(new ByteArrayStore(bytes));
  }

  ///Creates memory stream initialized with given stream.
  ///Stream to create from.
  public static ByteStreamWriter2 Create(BigEndianTable other) {
    ByteBuffer7 store = null;

    // Note the mapping: a fixed-size source is copied into a growable buffer, a growable one into
    // an array of its current length.
    if (other.source.HasFixedSize()) {
      store = new ByteBufferStream2();
    }
    else {
      store = new ByteArrayStore(other.source.GetLength());
    }

    other.source.CopyTo(store);
    ByteStreamWriter2 result = new ByteStreamWriter2(store);
    result.SetTableData(other.GetTableData());
    return result;
  }

  ///Implements subsetting.
  public override ReadLimitTracker Skip(int offset, int length) {
    // Subranges must lie fully within capacity; offset + length can overflow for very large
    // values.
    if (offset < 0 || offset + length > this.Capacity()) {
      throw new System.IndexOutOfRangeException("Memory stream is corrupted.");
    }

    return new ByteStreamWriter2(this, offset, length);
  }

  ///Implements subsetting.
  public override ReadLimitTracker Skip(int offset) {
    if (offset < 0 || offset > this.Capacity()) {
      throw new System.IndexOutOfRangeException("Memory stream is corrupted.");
    }

    return new ByteStreamWriter2(this, offset);
  }

  ///Writes specified byte to offset of underlying array.
  ///Offset to write at.
  ///Byte to write.
  public int WriteByte(int offset, byte value) {
    this.source.WriteByte(ToAbsolute(offset), value);
    return 1;
  }

  ///Writes specified array bytes to offset of underlying array.
  ///Offset to write at.
  ///Array to write from.
  ///Offset to write from.
  ///The count of bytes to write.
  public int WriteBytes(int offset, byte[] bytes, int start, int count) {
    // Count is clamped to the room left after offset, and the returned value is the number
    // actually written.
    var length = this.source.WriteBytes(ToAbsolute(offset), bytes, start, ClampLength(offset, count));
    return length;
  }

  ///Writes specified array bytes to offset of underlying array and fills the rest with the given byte.
  ///Offset to write at.
  ///Array to write from.
  ///Offset to write from.
  ///The total count of bytes to write.
  ///Byte the rest is filled with.
  public int WriteBytesFilled(int offset, byte[] bytes, int start, int count, byte fill) {
    // Copies at most what the source array holds, then pads with fill up to count, e.g. 3 bytes
    // with count 5 gives 2 fill bytes.
    int written = source.WriteBytes(ToAbsolute(offset), bytes, start, ClampLength(offset, System.Math.Min(count, bytes.Length - start)));
    written += WriteFill(written + offset, count - written, fill);
    return written;
  }

  ///Writes zero bytes by offset to underlying array.
  ///Offset to write at.
  ///The count of bytes to write.
  public int WriteFill(int offset, int count) {
    int written = WriteFill(offset, count, (byte)0);
    return written;
  }

  ///Writes specified byte by offset to underlying array the given number of times.
  ///Offset to write at.
  ///The count of bytes to write.
  ///Byte to write.
  public int WriteFill(int offset, int count, byte value) {
    // Like the other writers, the offset is mapped with ToAbsolute, so it is relative to the
    // subrange.
    for (int i = 0; i < count; ++i) {
      source.WriteByte(ToAbsolute(offset + i), value);
    }

    return count;
  }

  ///Writes array bytes to offset of underlying array.
  ///Offset to write at.
  ///Array to write.
  public int WriteBytes(int offset, byte[] bytes) {
    return WriteBytes(offset, bytes, 0, bytes.Length);
  }

  ///Writes byte to offset of underlying array.
  ///Offset to write at.
  ///Byte to write.
  public int WriteSingleByte(int offset, byte value) {
    return WriteByte(offset, value);
  }

  ///Writes 2-byte number to offset of underlying array.
  ///Offset to write at.
  ///2-byte number to write.
  public int WriteUInt16BigEndian(int offset, int value) {
    WriteByte(offset, (byte)(value >> 8));
    WriteByte(offset + 1, (byte)(value));
    return 2;
  }

  ///Writes 2-byte number to offset of underlying array in reverse byte order.
  ///Offset to write at.
  ///2-byte number to write.
  public int WriteUInt16LittleEndian(int offset, int value) {
    // Little-endian writers also use ToAbsolute, so their offsets are relative to the subrange.
    this.source.WriteByte(ToAbsolute(offset), (byte)(value));
    source.WriteByte(ToAbsolute(offset + 1), (byte)(value >> 8));
    return 2;
  }

  ///Writes 2-byte number to offset of underlying array.
  ///Offset to write at.
  ///2-byte number to write.
  public int WriteUInt16(int offset, int value) {
    return WriteUInt16BigEndian(offset, value);
  }

  ///Writes 3-byte number to offset of underlying array.
  ///Offset to write at.
  ///3-byte number to write.
  public int WriteUInt24BigEndian(int offset, int value) {
    WriteByte(offset, (byte)(value >> 16));
    WriteByte(offset + 1, (byte)(value >> 8));
    WriteByte(offset + 2, (byte)(value));
    return 3;
  }

  ///Writes 4-byte number to offset of underlying array.
  ///Offset to write at.
  ///4-byte number to write.
  public int WriteUInt32BigEndian(int offset, long value) {
    // The long mask keeps the top byte of a 32-bit value positive, e.g. 0x12345678 writes 12 34 56
    // 78.
    WriteByte(offset, (byte)((value & (long)0xFF000000) >> 24));
    WriteByte(offset + 1, (byte)((value & 0xFF0000) >> 16));
    WriteByte(offset + 2, (byte)((value & 0xFF00) >> 8));
    WriteByte(offset + 3, (byte)(value & 0xFF));
    return 4;
  }

  ///Writes 4-byte number to offset of underlying array in reverse byte order.
  ///Offset to write at.
  ///4-byte number to write.
  public int WriteUInt32LittleEndian(int offset, long value) {
    this.source.WriteByte(ToAbsolute(offset), (byte)(value));
    this.source.WriteByte(ToAbsolute(offset + 1), (byte)((value & 0xFF00) >> 8));
    this.source.WriteByte(ToAbsolute(offset + 2), (byte)((value & 0xFF0000) >> 16));
    this.source.WriteByte(ToAbsolute(offset + 3), (byte)((value & (long)0xFF000000) >> 24));
    return 4;
  }

  ///Writes 4-byte number to offset of underlying array.
  ///Offset to write at.
  ///4-byte number to write.
  public int WriteUInt32(int offset, long value) {
    return WriteUInt32BigEndian(offset, value);
  }

  ///Writes 4-byte number to offset of underlying array.
  ///Offset to write at.
  ///4-byte number to write.
  public int WriteInt32(int offset, int value) {
    return WriteUInt32(offset, value);
  }

  ///Writes 8-byte number to offset of underlying array.
  ///Offset to write at.
  ///8-byte number to write.
  public int WriteUInt64BigEndian(int offset, long value) {
    // The high 32 bits go first, then the low 32 bits, giving big-endian order overall.
    WriteUInt32BigEndian(offset, (value >> 32) & 0xFFFFFFFFL);
    WriteUInt32BigEndian(offset + 4, value & 0xFFFFFFFFL);
    return 8;
  }

  ///Reads stream to memory stream.
  ///Stream to read from.
  ///Maximum count bytes to be read.
  public void ReadFrom(System.IO.StreamReader reader, int count) {
    this.source.ReadFrom(reader, count);
  }

  ///Reads stream to memory stream.
  ///Stream to read from.
  public void ReadFrom(System.IO.StreamReader reader) {
    this.source.ReadFrom(reader);
  }
 }
