/*
 * Reads ZIP local file entries one after another from a buffer, turning each into a dynamic member
 * map. ReadEntries drives the scan: ReadEntry parses a header through ReadDateTime and
 * ReadExtraFields, then the payload that follows is read. When a header leaves its checksum unset,
 * the payload is inflated or read at once and the trailing checksum and size record is consumed.
 * Otherwise the raw bytes are kept with the compressed mark and ApplyRecord inflates and checks
 * them later. The reader position is shared by every method, so calls must follow the stream order
 * of header, data and trailer. The remaining overrides expose these methods and the reader through
 * integer member ids.
 */
#nullable disable
using System;

#nullable disable

internal sealed class ZipArchiveReader : DynamicMemberBase
{
  /// <summary>
  /// Shared cursor into the archive; every read method advances it, and member id 105 reads or
  /// replaces it.
  /// </summary>
  public BufferBase reader;

  public ZipArchiveReader(BufferBase source) => ZipArchiveReader.SetReader(this, source);

  protected static void SetReader(ZipArchiveReader target, BufferBase source) => target.reader = source;

  /// <summary>
  /// Builds a reader on the source and returns all entries from the current position.
  /// </summary>
  public static ListenerRegistry<object> Parse(BufferBase source)
  {
    ListenerRegistry<object> entries = new ZipArchiveReader(source).ReadEntries();
    return entries;
  }

  /// <summary>
  /// Entries not marked compressed return their data member as stored. Otherwise the stored bytes
  /// are inflated into a buffer sized to the uncompressed size, the result is checked, and the
  /// entry is rewritten in place.
  /// </summary>
  public static ByteBuffer ApplyRecord(object entry)
  {
    if (!StringOps.ToBoolean(StringOps.GetMember(entry, StringDecoder2.GetString(1579329761), 1742359681, true)))
      return (ByteBuffer) StringOps.GetMember(entry, StringDecoder2.GetString(1580704294), 1113806378, true);
    int expectedSize = (int) StringOps.GetNumber(entry, StringDecoder2.GetString(1579329793), 1704429917, true);
    ByteBuffer compressedData = (ByteBuffer) StringOps.GetMember(entry, StringDecoder2.GetString(1580704294), 1113806378, true);
    // Sizes above 1032 times the stored length are refused before any buffer is allocated: 100
    // stored bytes allow at most 103200. A negative size or missing data is refused the same way,
    // with a message naming the entry.
    if (expectedSize < 0 || compressedData == null || (long) expectedSize > (long) compressedData.Length * 1032L)
      throw (Exception) WrappedException.Unwrap(StringOps.Concat(StringDecoder2.GetString(1579334374), StringOps.ToText(StringOps.GetMember(entry, StringDecoder2.GetString(1580697451), 1648581351, true))));
    LookupNode inflater = new LookupNode(new OptionalValue<int>(-15, true));
    ByteBuffer output = ByteBuffer.Allocate(expectedSize);
    object result = inflater.Transform((ByteBuffer) StringOps.GetMember(entry, StringDecoder2.GetString(1580704294), 1113806378, true), 0, output, 0);
    inflater.Complete();
    // The result must report a true flag, its first count must equal the stored length and its
    // second must equal the expected size; otherwise the same error is thrown.
    if (!StringOps.ToBoolean(StringOps.GetMember(result, StringDecoder2.GetString(1579576914), 1114501250, true))
        || (int) StringOps.GetNumber(result, StringDecoder2.GetString(1581228054), 1269254998, true) != ((ByteBuffer) StringOps.GetMember(entry, StringDecoder2.GetString(1580704294), 1113806378, true)).Length
        || (int) StringOps.GetNumber(result, StringDecoder2.GetString(1580434468), 1348037855, true) != (int) StringOps.GetNumber(entry, StringDecoder2.GetString(1579329793), 1704429917, true))
      throw (Exception) WrappedException.Unwrap(StringOps.Concat(StringDecoder2.GetString(1579334374), StringOps.ToText(StringOps.GetMember(entry, StringDecoder2.GetString(1580697451), 1648581351, true))));
    // With the entry now unmarked, its compressed size set to the uncompressed size and its data
    // replaced, a second call returns the inflated bytes directly.
    StringOps.ToBoolean(StringOps.SetMember(entry, StringDecoder2.GetString(1579329761), 1742359681, (object) false));
    StringOps.SetNumber(entry, StringDecoder2.GetString(1579383712), 197623819, (double) (int) StringOps.GetNumber(entry, StringDecoder2.GetString(1579329793), 1704429917, true));
    StringOps.SetMember(entry, StringDecoder2.GetString(1580704294), 1113806378, (object) output);
    return (ByteBuffer) StringOps.GetMember(entry, StringDecoder2.GetString(1580704294), 1113806378, true);
  }

  /// <summary>
  /// Unpacks two 16-bit MS-DOS fields. A time word of 28074 gives hour 13, minute 45 and second
  /// field 10, doubled to 20. The date year is counted from 1980, and the month is passed one
  /// lower, so a month field of 6 becomes 5.
  /// </summary>
  public DualTimeValue ReadDateTime()
  {
    int time = this.reader.ReadUInt16();
    int hour = time >> 11 & 31;
    int minute = time >> 5 & 63;
    int second = time & 31;
    int date = this.reader.ReadUInt16();
    int year = date >> 9;
    int month = date >> 5 & 15;
    int day = date & 31;
    return new DualTimeValue(year + 1980, month - 1, day, hour, minute, second << 1);
  }

  /// <summary>
  /// Each extra record starts with a 2-byte id and a 2-byte size. The loop subtracts 4 plus the
  /// size until nothing is left, so length 9 with one size-5 record ends at 0.
  /// </summary>
  public ListenerRegistry<object> ReadExtraFields(int length)
  {
    ListenerRegistry<object> fields = new ListenerRegistry<object>();
    while (length > 0)
    {
      // Fewer than 4 bytes left, or a size running past the remaining length, throws instead of
      // reading beyond the field block.
      if (length < 4)
        throw (Exception) WrappedException.Unwrap(StringDecoder2.GetString(1579334275));
      int id = this.reader.ReadUInt16();
      int size = this.reader.ReadUInt16();
      if (length < 4 + size)
        throw (Exception) WrappedException.Unwrap(StringDecoder2.GetString(1579334275));
      // Records with this id whose first byte is 1 hold a 4-byte checksum followed by text and are
      // built by name. Records with any other first byte keep that byte in front of their
      // remaining bytes.
      if (id == 28789)
      {
        int version = this.reader.ReadByte();
        if (version != 1)
        {
          ByteStreamWriter writer = new ByteStreamWriter();
          writer.MemoryBuffer.WriteByte((byte) version);
          ByteBuffer buffer = this.reader.ReadBuffer(size - 1);
          writer.MemoryBuffer.Write(buffer.Data, 0, buffer.Length);
          fields.Add(TypeFactory2.CreateByIndex(id, writer.TakeContent()));
        }
        else
        {
          int crc = this.reader.ReadInt32();
          string str = this.reader.ReadBuffer(size - 5).ToText();
          fields.Add(TypeFactory2.CreateByName(str, crc));
        }
      }
      else
        fields.Add(TypeFactory2.CreateByIndex(id, this.reader.ReadBuffer(size)));
      length -= 4 + size;
    }
    return fields;
  }

  /// <summary>
  /// Returns null when either of the two signatures that end the scan is found, and throws on any
  /// other signature but the accepted header one.
  /// </summary>
  public object ReadEntry()
  {
    BufferBase source = this.reader;
    int signature = source.ReadInt32();
    if (signature == 33639248 || signature == 101010256)
      return (object) null;
    if (signature != 67324752)
      throw (Exception) WrappedException.Unwrap(StringDecoder2.GetString(1579334307));
    // This header field is read only to move past it.
    source.ReadUInt16();
    int flags = (int) source.ReadUInt16();
    bool utf8 = (flags & 2048) != 0;
    // The mask allows only flag bits 2, 4, 8 and 2048; any other set bit throws with the flag
    // value.
    if ((flags & 63473) != 0)
      throw (Exception) WrappedException.Unwrap(StringOps.Concat(StringDecoder2.GetString(1579320648), StringOps.ToText((object) flags)));
    int method = (int) source.ReadUInt16();
    // Method 0 means stored and method 8 is the only compressed method accepted.
    bool compressed = method != 0;
    if (compressed && method != 8)
      throw (Exception) WrappedException.Unwrap(StringOps.Concat(StringDecoder2.GetString(1579320659), StringOps.ToText((object) method)));
    DualTimeValue time = this.ReadDateTime();
    OptionalValue<int> crc = new OptionalValue<int>(source.ReadInt32(), true);
    int compressedSize = source.ReadInt32();
    int uncompressedSize = source.ReadInt32();
    // Both lengths are read as signed 16-bit values.
    int nameLength = (int) source.ReadInt16();
    int extraLength = (int) source.ReadInt16();
    string name = source.ReadString(nameLength, null);
    ListenerRegistry<object> extra = this.ReadExtraFields(extraLength);
    // When flag 2048 is set, an empty marker is placed at the front of the extra fields.
    if (utf8)
      extra.AddFirst(TypeFactory2.Empty);
    ByteBuffer data = (ByteBuffer) null;
    // With flag 8 the checksum becomes empty, which is how ReadEntries knows a trailing record
    // with the real checksum and sizes follows the data.
    if ((flags & 8) != 0)
      crc = new OptionalValue<int>();
    // The ids are paired by position with the values: data, checksum, name, time, compressed mark
    // and extra fields, then compressed and uncompressed size as numbers. Data starts null and is
    // filled by ReadEntries.
    return (object) new DynamicObjectMap(new int[6]
    {
      1113806378,
      1280380019,
      1648581351,
      1715516585,
      1742359681,
      2135419177
    }, new object[6]
    {
      (object) data,
      crc.ValueOrNull(),
      (object) name,
      (object) time,
      (object) compressed,
      (object) extra
    }, new int[2]{ 197623819, 1704429917 }, new double[2]
    {
      (double) compressedSize,
      (double) uncompressedSize
    });
  }

  /// <summary>
  /// Entries are read until ReadEntry returns null, and each map is filled with its payload before
  /// the next header is read, so the cursor reaches that header.
  /// </summary>
  public ListenerRegistry<object> ReadEntries()
  {
    ListenerRegistry<object> entries = new ListenerRegistry<object>();
    ByteBuffer buffer = (ByteBuffer) null;
    object obj;
    while ((obj = this.ReadEntry()) != null)
    {
      // An empty checksum means the sizes live in the trailing record, so the payload length
      // cannot come from the header.
      if (!OptionalValue<object>.FromObjectAs<int>(StringOps.GetMember(obj, StringDecoder2.GetString(1579328590), 1280380019, true)).HasValue)
      {
        if (StringOps.ToBoolean(StringOps.GetMember(obj, StringDecoder2.GetString(1579329761), 1742359681, true)))
        {
          // One 64 KiB buffer is allocated on first need and reused for later entries.
          int length = 65536 /*0x010000*/;
          if (buffer == null)
            buffer = ByteBuffer.Allocate(length);
          ByteStreamWriter writer = new ByteStreamWriter();
          // The inflater reads straight from the shared cursor, so the position after it depends
          // on where it stops in the stream.
          InflateReader inflater = new InflateReader(this.reader, new OptionalValue<bool>(false, true), new OptionalValue<bool>(false, true));
          int count;
          do
          {
            count = inflater.Read(buffer, 0, length);
            if (count < 0 || count > buffer.Length)
              throw (Exception) WrappedException.Unwrap(ValueKind3.CorruptData);
            writer.MemoryBuffer.Write(buffer.Data, 0, count);
          }
          while (count >= length);
          StringOps.SetMember(obj, StringDecoder2.GetString(1580704294), 1113806378, (object) writer.TakeContent());
        }
        else
          StringOps.SetMember(obj, StringDecoder2.GetString(1580704294), 1113806378, (object) this.reader.ReadBuffer((int) StringOps.GetNumber(obj, StringDecoder2.GetString(1579383712), 197623819, true)));
        // The first value after the data is taken as the checksum; when it equals the marker it is
        // replaced by the next value.
        OptionalValue<object>.FromObjectAs<int>(StringOps.SetMember(obj, StringDecoder2.GetString(1579328590), 1280380019, (object) this.reader.ReadInt32()));
        if (StringOps.AreEqual(StringOps.GetMember(obj, StringDecoder2.GetString(1579328590), 1280380019, true), (object) 134695760 /*0x08074B50*/))
          OptionalValue<object>.FromObjectAs<int>(StringOps.SetMember(obj, StringDecoder2.GetString(1579328590), 1280380019, (object) this.reader.ReadInt32()));
        // The record's compressed and uncompressed sizes are read, then the compressed size is set
        // to the uncompressed one and the mark cleared, because the data stored above is already
        // inflated.
        StringOps.SetNumber(obj, StringDecoder2.GetString(1579383712), 197623819, (double) this.reader.ReadInt32());
        StringOps.SetNumber(obj, StringDecoder2.GetString(1579329793), 1704429917, (double) this.reader.ReadInt32());
        StringOps.SetNumber(obj, StringDecoder2.GetString(1579383712), 197623819, (double) (int) StringOps.GetNumber(obj, StringDecoder2.GetString(1579329793), 1704429917, true));
        StringOps.ToBoolean(StringOps.SetMember(obj, StringDecoder2.GetString(1579329761), 1742359681, (object) false));
      }
      else
        StringOps.SetMember(obj, StringDecoder2.GetString(1580704294), 1113806378, (object) this.reader.ReadBuffer((int) StringOps.GetNumber(obj, StringDecoder2.GetString(1579383712), 197623819, true)));
      entries.Add(obj);
    }
    return entries;
  }

  /// <summary>
  /// Id 105 swaps the reader, moving all later reads to the new buffer; other ids go to the base
  /// class.
  /// </summary>
  public override object AssignMember(string name, int id, object value, bool strict)
  {
    if (id == 105)
    {
      this.reader = (BufferBase) value;
      return value;
    }
    return base.AssignMember(name, id, value, strict);
  }

  /// <summary>
  /// Id 105 returns the reader itself; the four method ids return bindings to this instance; all
  /// other ids fall to the base. The id space is first split at 103536617.
  /// </summary>
  public override object GetFlags(
    string name,
    int id,
    bool flag1,
    bool flag2,
    bool flag3)
  {
    if (id > 103536617)
    {
      switch (id)
      {
        case 648014195:
          return (object) new TargetMethodBinding((object) this, StringDecoder2.GetString(1579371004), 648014195);
        case 1237092601:
          return (object) new TargetMethodBinding((object) this, StringDecoder2.GetString(1579375224), 1237092601);
        case 1269254998:
          return (object) new TargetMethodBinding((object) this, StringDecoder2.GetString(1581228054), 1269254998);
      }
    }
    else
    {
      if (id == 105)
        return (object) this.reader;
      if (id == 103536617)
        return (object) new TargetMethodBinding((object) this, StringDecoder2.GetString(1579383246), 103536617);
    }
    return base.GetFlags(name, id, flag1, flag2, flag3);
  }

  /// <summary>
  /// Dispatches the same four method ids to ReadDateTime, ReadEntries, ReadEntry and
  /// ReadExtraFields, the last taking its length from the first argument.
  /// </summary>
  public override object Invoke(string name, int id, object[] args)
  {
    if (id > 648014195)
    {
      if (id == 1237092601)
        return (object) this.ReadDateTime();
      if (id == 1269254998)
        return (object) this.ReadEntries();
    }
    else
    {
      if (id == 103536617)
        return this.ReadEntry();
      if (id == 648014195)
        return (object) this.ReadExtraFields(StringOps.ToInt32(args[0]));
    }
    return base.Invoke(name, id, args);
  }

  /// <summary>
  /// One decoded name is added before the base class adds its own.
  /// </summary>
  public override void SetHandler(DynamicArray<string> names)
  {
    names.Add(StringDecoder2.GetString(1580674416));
    base.SetHandler(names);
  }
}
