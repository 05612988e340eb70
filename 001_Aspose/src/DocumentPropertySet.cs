/*
 * Reads and writes one property set section in the binary layout. A section holds its size, an
 * entry count, ID/offset pairs, and then type-tagged values stored at those offsets. The reading
 * constructor handles the code page (ID 1) and the name dictionary (ID 0) first, then decodes
 * every other entry into NamedItem objects in an EntryList4. ToBytes works the other way: it
 * reserves the header, writes the names, a code page of 1200 and each value while recording
 * offsets, then rewinds to fill the header. Any length read from the stream is clamped to the
 * bytes that remain.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

internal sealed class DocumentPropertySet
{
    private Guid formatId;

    private EntryList4 properties = new EntryList4();

    internal static Guid SummaryInfoFormatId = new Guid(StringTable.GetString(-301933824));

    internal static Guid DocSummaryFormatId = new Guid(StringTable.GetString(-301933731));

    internal static Guid UserDefinedFormatId = new Guid(StringTable.GetString(-301934422));

    internal DocumentPropertySet(Guid formatId)
    {
        this.formatId = formatId;
    }

    internal DocumentPropertySet(Guid formatId, BinaryReader reader)
    {
        this.formatId = formatId;
        // Every offset in the entry list is relative to this position, the start of the section.
        long start = reader.BaseStream.Position;
        // The leading section size is read and discarded; only the entry count drives parsing.
        reader.ReadInt32();
        int count = reader.ReadInt32();
        IndexedItemList list = new IndexedItemList();
        for (int i = 0; i < count; ++i)
        {
            list.Add(new SectionEntry(reader));
        }
        // 1252 is used when the section has no code page entry (ID 1).
        int codePage = 1252;
        int codePageOffset = list.FindValueByKey(1);
        if (codePageOffset != -1)
        {
            reader.BaseStream.Position = start + codePageOffset;
            // The code page is stored as a signed 16-bit value; going through short to ushort
            // turns a stored -535 into 65001.
            codePage = (ushort)(short)ReadTypedValue(reader, 0);
        }
        Hashtable names = new Hashtable();
        // The code page must be known before this point, because ReadNames uses it to decode ANSI
        // names.
        int namesOffset = list.FindValueByKey(0);
        if (namesOffset != -1)
        {
            reader.BaseStream.Position = start + namesOffset;
            ReadNames(reader, names, codePage);
        }
        for (int i = 0; i < list.Count; ++i)
        {
            int id = list[i].Id;
            // IDs 0 and 1 are the dictionary and the code page, both already consumed above.
            if (id != 0 && id != 1)
            {
                reader.BaseStream.Position = start + list[i].Offset;
                object value = ReadTypedValue(reader, codePage);
                // Unsupported types and oversized vectors come back null, and those properties are
                // dropped.
                if (value != null)
                {
                    // The name is null when the dictionary has no entry for this ID.
                    string name = (string)names[id];
                    properties.Add(new NamedItem(id, name, value));
                }
            }
        }
    }

    internal byte[] ToBytes()
    {
        MemoryStream stream = new MemoryStream();
        BinaryWriter writer = new BinaryWriter(stream, Encoding.Unicode);
        // The header is 8 bytes for size and count, plus 8 per entry: one per property, one for
        // the dictionary when any item is visible, and one for the code page. Example: three
        // properties with at least one named gives 8 + 24 + 8 + 8 = 48, so the first value starts
        // at offset 48.
        int headerSize = 8 + 8 * this.properties.Count;
        if (this.properties.AnyVisible())
        {
            headerSize += 8;
        }
        headerSize += 8;
        // Values are written past the reserved header first, so each entry can record the offset
        // where its value actually landed.
        stream.Position = (long)headerSize;
        IndexedItemList list = new IndexedItemList();
        if (this.properties.AnyVisible())
        {
            list.Add(new SectionEntry(0, (int)stream.Position));
            WriteNames(writer, this.properties);
        }
        list.Add(new SectionEntry(1, (int)stream.Position));
        // The code page is always written as 1200 because names and string values are all written
        // as UTF-16.
        WriteValue(writer, (short)1200);
        for (int i = 0; i < this.properties.Count; ++i)
        {
            NamedItem item = this.properties[i];
            list.Add(new SectionEntry(item.Index, (int)stream.Position));
            WriteValue(writer, item.Value);
        }
        stream.Position = 0L;
        // After the rewind, stream.Length is the whole section, so the size field covers both
        // header and values.
        writer.Write((int)stream.Length);
        writer.Write(list.Count);
        for (int i = 0; i < list.Count; ++i)
        {
            // Entries are written in the order they were added: dictionary, code page, then each
            // property.
            list[i].Write(writer);
        }
        return stream.ToArray();
    }

    /// <summary>
    /// Returns the live list rather than a copy, so items a caller adds here are what ToBytes
    /// writes.
    /// </summary>
    internal EntryList4 GetProperties()
    {
        return this.properties;
    }

    internal Guid GetFormatId()
    {
        return this.formatId;
    }

    /// <summary>
    /// Each dictionary record is an ID followed by a string. Unicode names are padded to a 4-byte
    /// boundary and ANSI names are not. When an ID repeats, the last name read wins.
    /// </summary>
    private static void ReadNames(BinaryReader reader, Hashtable names, int codePage)
    {
        int count = reader.ReadInt32();
        for (int i = 0; i < count; ++i)
        {
            int id = reader.ReadInt32();
            string name;
            if (codePage == 1200)
            {
                name = ReadUnicodeString(reader);
                CommonHelper.AlignStream(reader.BaseStream, 4);
            }
            else
            {
                name = ReadAnsiString(reader, codePage);
            }
            if (names[id] == null)
            {
                names.Add(id, name);
            }
            else
            {
                names[id] = name;
            }
        }
    }

    /// <summary>
    /// The count written comes from CountVisible, while the loop writes only items whose HasName is
    /// true; ToBytes uses AnyVisible to decide whether this block exists at all.
    /// </summary>
    private static void WriteNames(BinaryWriter writer, EntryList4 items)
    {
        writer.Write(items.CountVisible());
        for (int i = 0; i < items.Count; ++i)
        {
            NamedItem item = items[i];
            if (item.HasName())
            {
                writer.Write(item.Index);
                WriteUnicodeString(writer, item.Name);
                CommonHelper.AlignStream(writer.BaseStream, 4);
            }
        }
    }

    internal static void ReleaseStream(Stream stream)
    {
    }

    /// <summary>
    /// Bit 4096 marks a vector, which goes to ReadVector with the full type. Any other type is
    /// matched against VarEnum values. An unknown type returns null without consuming its value
    /// bytes.
    /// </summary>
    private static object ReadValue(int type, BinaryReader reader, int codePage)
    {
        if ((type & 4096) != 0)
        {
            return ReadVector(reader, codePage, type);
        }
        VarEnum varType = (VarEnum)type;
        switch (varType)
        {
            case VarEnum.VT_LPSTR:
                return ReadAnsiString(reader, codePage);
            case VarEnum.VT_LPWSTR:
                return ReadUnicodeString(reader);
            case VarEnum.VT_FILETIME:
                try
                {
                    long value = reader.ReadInt64();
                    // A zero FILETIME becomes DateTime.MinValue. Other values go through
                    // CommonHelper.ToDateTime, and if that throws the result is the current local
                    // time.
                    if (value == 0L)
                    {
                        return DateTime.MinValue;
                    }
                    return CommonHelper.ToDateTime(value, StringTable.GetString(-301934457));
                }
                catch (Exception)
                {
                    return DateTime.Now;
                }
            case VarEnum.VT_UI4:
                return reader.ReadUInt32();
            case VarEnum.VT_I4:
                return reader.ReadInt32();
            case VarEnum.VT_I2:
                return reader.ReadInt16();
            case VarEnum.VT_BOOL:
                return reader.ReadInt16() != 0;
            case VarEnum.VT_R8:
                return reader.ReadDouble();
            case VarEnum.VT_BLOB:
            {
                int length = ClampToRemaining(reader.BaseStream, reader.ReadInt32());
                return reader.ReadBytes(length);
            }
            case VarEnum.VT_VARIANT:
                // A variant holds its own inner type tag, read here before recursing.
                return ReadValue(reader.ReadInt32(), reader, codePage);
        }
        return null;
    }

    private static object ReadVector(BinaryReader reader, int codePage, int type)
    {
        // Counts outside 0 to 1024 return null without reading any elements. Elements use the low
        // byte of the type: 4127 gives 31, and 4108 gives 12 (VT_VARIANT), so each element then
        // reads its own tag.
        int count = reader.ReadInt32();
        if (count < 0 || count > 1024)
        {
            return null;
        }
        object[] array = new object[count];
        for (int i = 0; i < count; ++i)
        {
            // Type 31 strings, and string elements of a variant vector, are padded to 4 bytes
            // after each element.
            array[i] = ReadValue((byte)type, reader, codePage);
            if ((byte)type == 31 || array[i] is string)
            {
                CommonHelper.AlignStream(reader.BaseStream, 4);
            }
        }
        return array;
    }

    private static object ReadTypedValue(BinaryReader reader, int codePage)
    {
        return ReadValue(reader.ReadInt32(), reader, codePage);
    }

    private static void WriteValue(BinaryWriter writer, object value)
    {
        // String arrays are written as type 4127 (4096 + 31), padded after every element, which
        // ReadVector mirrors.
        if (value is string[])
        {
            writer.Write(4127);
            string[] array = (string[])value;
            writer.Write(array.Length);
            for (int i = 0; i < array.Length; ++i)
            {
                WriteUnicodeString(writer, array[i]);
                CommonHelper.AlignStream(writer.BaseStream, 4);
            }
            return;
        }
        if (value is byte[])
        {
            WriteScalar(writer, value, false);
            return;
        }
        if (value is object[])
        {
            // Object arrays are written as type 4108 (4096 + 12). Each element carries its own
            // tag, and only string elements are padded, matching the read side.
            writer.Write(4108);
            object[] array2 = (object[])value;
            writer.Write(array2.Length);
            for (int i = 0; i < array2.Length; ++i)
            {
                WriteScalar(writer, array2[i], true);
                if (array2[i] is string)
                {
                    CommonHelper.AlignStream(writer.BaseStream, 4);
                }
            }
            return;
        }
        WriteScalar(writer, value, false);
    }

    /// <summary>
    /// The tags written here are the VarEnum codes that ReadValue accepts: 31, 2, 3, 19, 5, 11, 64
    /// and 65. Any other runtime type throws NotSupportedException.
    /// </summary>
    private static void WriteScalar(BinaryWriter writer, object value, bool isInVector)
    {
        if (value is string)
        {
            writer.Write(31);
            WriteUnicodeString(writer, Convert.ToString(value));
        }
        else if (value is short)
        {
            writer.Write(2);
            writer.Write(Convert.ToInt16(value));
        }
        else if (value is int)
        {
            writer.Write(3);
            writer.Write(Convert.ToInt32(value));
        }
        else if (value is uint)
        {
            writer.Write(19);
            writer.Write(Convert.ToUInt32(value));
        }
        else if (value is double)
        {
            writer.Write(5);
            writer.Write(Convert.ToDouble(value));
        }
        else if (value is bool)
        {
            writer.Write(11);
            bool flag = (bool)value;
            // True is written as -1 (all bits set); ReadValue treats any nonzero value as true.
            writer.Write((short)(flag ? (-1) : 0));
        }
        else if (value is DateTime)
        {
            writer.Write(64);
            DateTime dateTime = (DateTime)value;
            // Dates below this tick count are written as 0, which ReadValue turns back into
            // DateTime.MinValue.
            if (dateTime.Ticks >= 504911232000000000L)
            {
                writer.Write(CommonHelper.ToFileTime(dateTime, StringTable.GetString(-301934457)));
            }
            else
            {
                writer.Write(0L);
            }
        }
        else if (value is byte[])
        {
            writer.Write(65);
            byte[] array = (byte[])value;
            writer.Write(array.Length);
            writer.Write(array);
        }
        else
        {
            throw new NotSupportedException(StringTable.GetString(-301934352));
        }
        // Scalars outside a vector are padded to 4 bytes here; inside a vector the caller decides
        // padding.
        if (!isInVector)
        {
            CommonHelper.AlignStream(writer.BaseStream, 4);
        }
    }

    /// <summary>
    /// The prefix is a byte count. The bytes are decoded with the section's code page, then every
    /// occurrence of a table string is removed.
    /// </summary>
    private static string ReadAnsiString(BinaryReader reader, int codePage)
    {
        int length = ClampToRemaining(reader.BaseStream, reader.ReadInt32());
        byte[] bytes = reader.ReadBytes(length);
        return Encoding.GetEncoding(codePage).GetString(bytes, 0, bytes.Length).Replace(StringTable.GetString(-301351992), string.Empty);
    }

    private static string ReadUnicodeString(BinaryReader reader)
    {
        // The prefix counts UTF-16 characters including the terminator. It is multiplied as a long
        // so large counts can't overflow before clamping. Example: prefix 4 gives 8 bytes, and
        // dropping the last 2 leaves 3 characters.
        int length = ClampToRemaining(reader.BaseStream, reader.ReadInt32() * 2L);
        byte[] bytes = reader.ReadBytes(length);
        int textLength = bytes.Length - 2;
        if (textLength <= 0)
        {
            return string.Empty;
        }
        return Encoding.Unicode.GetString(bytes, 0, textLength);
    }

    private static int ClampToRemaining(Stream stream, long length)
    {
        // Example: length 100 and position 90 give 10 remaining, so a requested 50 returns 10; a
        // negative request returns 0.
        long remaining = Math.Max(stream.Length - stream.Position, 0L);
        if (length < 0L)
        {
            return 0;
        }
        return (int)Math.Min(length, remaining);
    }

    private static void WriteUnicodeString(BinaryWriter writer, string value)
    {
        // The length counts the terminator, matching ReadUnicodeString: "ab" writes 3, then 4
        // bytes of text, then two zero bytes.
        writer.Write(value.Length + 1);
        writer.Write(Encoding.Unicode.GetBytes(value));
        writer.Write((short)0);
    }
}
