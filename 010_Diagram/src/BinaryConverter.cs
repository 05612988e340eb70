/*
 * Static helpers that turn little-endian bytes from arrays and streams into integers, GUID
 * strings, colors, dates, times and strings, and that build the matching byte blocks for writing.
 * Dates counted in days and six-second units start from 31 December 1983, and the value 65535 or
 * all 0xFF bytes stands for DateTime.MinValue. Reads from a stream go through ReadBytesChecked or
 * ReadIntFromStream, which throw when one Read call returns fewer bytes than requested. The class
 * also renumbers the shapes in a page record tree from the sorted shape IDs of each sheet,
 * recursing into groups, and it expands an LZ stream that uses a 4096-byte sliding window.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Text;

using Aspose.Diagram;

internal sealed class BinaryConverter
{
    private BinaryConverter()
    {
    }

    /// <summary>
    /// Reads 16 bytes at offset in the layout Guid expects: a little-endian 32-bit field, two
    /// 16-bit fields, then eight bytes in order. The text is upper-cased.
    /// </summary>
    public static string ReadGuid(byte[] data, int offset)
    {
        uint part1 = (uint)ReadInt32(data, offset);
        offset += 4;
        var part2 = ReadUInt16(data, offset);
        offset += 2;
        var part3 = ReadUInt16(data, offset);
        offset += 2;
        var guid = new Guid(part1, part2, part3, data[offset], data[offset + 1], data[offset + 2], data[offset + 3], data[offset + 4], data[offset + 5], data[offset + 6], data[offset + 7]);
        return guid.ToString(StringTable.GetString2(-231421462)).ToUpper();
    }

    /// <summary>
    /// Uses the same byte layout as ReadGuid, but the Guid format string is chosen by the caller.
    /// </summary>
    public static string ReadGuidFormatted(byte[] data, int offset, string format)
    {
        uint part1 = (uint)ReadInt32(data, offset);
        offset += 4;
        var part2 = ReadUInt16(data, offset);
        offset += 2;
        var part3 = ReadUInt16(data, offset);
        offset += 2;
        var guid = new Guid(part1, part2, part3, data[offset], data[offset + 1], data[offset + 2], data[offset + 3], data[offset + 4], data[offset + 5], data[offset + 6], data[offset + 7]);
        return guid.ToString(format).ToUpper();
    }

    /// <summary>
    /// Consumes exactly 16 bytes. The first eight go through checked reads that throw on a short
    /// stream. The last eight are cast straight from ReadByte, so reaching the end of the stream
    /// there yields 0xFF bytes.
    /// </summary>
    public static string ReadGuidFromStream(Stream stream)
    {
        uint part1 = (uint)ReadInt32FromStream(stream);
        var part2 = ReadUInt16FromStream(stream);
        var part3 = ReadUInt16FromStream(stream);
        var guid = new Guid(part1, part2, part3, (byte)stream.ReadByte(), (byte)stream.ReadByte(), (byte)stream.ReadByte(), (byte)stream.ReadByte(), (byte)stream.ReadByte(), (byte)stream.ReadByte(), (byte)stream.ReadByte(), (byte)stream.ReadByte());
        return guid.ToString(StringTable.GetString2(-231421462)).ToUpper();
    }

    /// <summary>
    /// The signed 32-bit value widens exactly to a double, so the bytes FF FF FF FF give -1.0
    /// rather than 4294967295.
    /// </summary>
    public static double ReadInt32AsDouble(byte[] data, int offset)
    {
        long value = ReadInt32(data, offset);
        return value;
    }

    /// <summary>
    /// Reads three bytes in red, green, blue order. This overload of Color.FromArgb sets alpha to
    /// 255.
    /// </summary>
    public static Color ReadColor(byte[] data, int offset)
    {
        return Color.FromArgb(data[offset], data[offset + 1], data[offset + 2]);
    }

    /// <summary>
    /// Because the color comes from FromArgb it is not a named color, so the result is lowercase
    /// hex; for example, bytes 255, 0, 0 give #ff0000.
    /// </summary>
    public static string ReadColorHtml(byte[] data, int offset)
    {
        return ColorTranslator.ToHtml(ReadColor(data, offset)).ToLower();
    }

    /// <summary>
    /// Returns three bytes in the R, G, B order that ReadColor reads back. Alpha from the parsed
    /// color is dropped.
    /// </summary>
    public static byte[] ColorToBytes(string text)
    {
        var color = CharClass.frm(text, new ColorEntryCollection(null));
        return new byte[3] { color.R, color.G, color.B };
    }

    /// <summary>
    /// Decodes the bytes little-endian. For a size above 4, only the low 32 bits survive the int
    /// cast.
    /// </summary>
    public static int ReadIntFromStream(Stream stream, int size)
    {
        byte[] buffer = new byte[size];
        if (stream.Read(buffer, 0, buffer.Length) != buffer.Length)
        {
            throw new ApplicationException(string.Format(StringTable.GetString2(-231421470), size));
        }

        return (int)ReadLittleEndian(buffer, 0, size);
    }

    public static int ReadInt32FromStream(Stream stream)
    {
        return ReadIntFromStream(stream, 4);
    }

    public static int ReadInt32(byte[] data, int offset)
    {
        return (int)ReadLittleEndian(data, offset, 4);
    }

    /// <summary>
    /// Bytes are folded in from the highest address down, so the byte at offset ends up least
    /// significant. For example, bytes 0x34, 0x12 with size 2 give 0x1234, which is 4660.
    /// </summary>
    public static long ReadLittleEndian(byte[] data, int offset, int size)
    {
        long value = 0L;
        for (var j = 0; j < size; j++)
        {
            value = value * 256 + data[offset + size - j - 1];
        }
        return value;
    }

    public static byte[] ReadBytesChecked(Stream stream, int size)
    {
        byte[] array = new byte[size];
        if (stream.Read(array, 0, array.Length) != array.Length)
        {
            throw new ApplicationException(string.Format(StringTable.GetString2(-231421470), size));
        }
        return array;
    }

    /// <summary>
    /// Decodes UTF-16LE text up to the first aligned pair of zero bytes, or the whole array if
    /// there is none. A null array gives null.
    /// </summary>
    public static string ReadUnicodeString(byte[] data)
    {
        if (data != null)
        {
            int length = FindUnicodeTerminator(data, 0, data.Length);
            return Encoding.Unicode.GetString(data, 0, length);
        }
        return null;
    }

    public static string ReadAsciiString(byte[] data)
    {
        if (data != null)
        {
            return Encoding.ASCII.GetString(data);
        }
        return null;
    }

    /// <summary>
    /// Each byte becomes one character in the range U+0000 to U+00FF. Reading stops at the first
    /// zero byte or the end of the array, and every 0x1E byte is skipped.
    /// </summary>
    public static string ReadNullTerminatedString(byte[] data, int offset)
    {
        var stringBuilder = new StringBuilder();
        for (var i = 0; offset + i < data.Length; i++)
        {
            var ch = (char)data[offset + i];
            if (ch == '\0')
            {
                break;
            }
            if (ch == '\u001e')
            {
                continue;
            }
            stringBuilder.Append(ch);
        }
        return stringBuilder.ToString();
    }

    /// <summary>
    /// The terminator is searched for only within the size bytes that start at offset.
    /// </summary>
    public static string ReadUnicodeStringLength(byte[] data, int offset, int size)
    {
        if (data != null)
        {
            var length = FindUnicodeTerminator(data, offset, size);
            return Encoding.Unicode.GetString(data, offset, length);
        }
        return null;
    }

    public static string ReadUnicodeStringFrom(byte[] data, int offset)
    {
        if (data != null)
        {
            int length = FindUnicodeTerminator(data, offset, data.Length - offset);
            return Encoding.Unicode.GetString(data, offset, length);
        }
        return null;
    }

    /// <summary>
    /// Steps two bytes at a time and returns the byte count before the first 00 00 pair at an even
    /// distance from offset. With no such pair, the scan stops when fewer than two bytes remain, so
    /// an odd trailing byte is left out. For example, 41 00 42 00 00 00 gives 4.
    /// </summary>
    private static int FindUnicodeTerminator(byte[] data, int offset, int size)
    {
        var j = offset;
        for (; offset + size > j + 1 && (data[j] != 0 || data[j + 1] != 0); j += 2)
        {
        }

        return j - offset;
    }

    public static ushort ReadUInt16(byte[] data, int offset)
    {
        return (ushort)ReadLittleEndian(data, offset, 2);
    }

    public static ushort ReadUInt16FromStream(Stream stream)
    {
        return ReadUInt16(ReadBytesChecked(stream, 2), 0);
    }

    /// <summary>
    /// BinaryReader reads little-endian, so this uses the same byte order as ReadUInt16 but keeps
    /// the sign. Null data gives 0.
    /// </summary>
    public static short ReadInt16(byte[] data, int offset)
    {
        if (data == null)
        {
            return 0;
        }
        MemoryStream memoryStream = new MemoryStream(data, offset, 2, writable: true);
        try
        {
            BinaryReader binaryReader = new BinaryReader(memoryStream);
            return binaryReader.ReadInt16();
        }
        finally
        {
            ((IDisposable)memoryStream).Dispose();
        }
    }

    /// <summary>
    /// Reads a two-byte day count from midnight on 31 December 1983; 65535 means no date. For
    /// example, 1 gives 1 January 1984.
    /// </summary>
    public static DateTime ReadDateDays(byte[] data, int offset)
    {
        DateTime minValue;
        long days = ReadUInt16(data, offset);
        if (days == 65535)
        {
            minValue = DateTime.MinValue;
        }
        else
        {
            DateTime d = new DateTime(new DateTime(1983, 12, 31, 0, 0, 0).Ticks + days * 24 * 60 * 60 * 10000000);
            minValue = d;
        }
        return minValue;
    }

    /// <summary>
    /// Reads a 16-bit count of six-second units at offset and the day count at offset + 2. A day
    /// count of 65535 means no date, and a unit count of 65535 is treated as 0. For example, days 1
    /// and units 10 give 1 January 1984 00:01.
    /// </summary>
    public static DateTime ReadDateTime(byte[] data, int offset)
    {
        DateTime minValue;
        long days = ReadUInt16(data, offset + 2);
        if (days == 65535)
        {
            minValue = DateTime.MinValue;
        }
        else
        {
            long units = ReadUInt16(data, offset);
            if (units == 65535)
            {
                units = 0;
            }

            var d = new DateTime(1983, 12, 31, 0, 0, 0) + new TimeSpan(days * 24 * 60 * 60 * 10000000 + units * 6 * 10000000);
            minValue = d;
        }
        return minValue;
    }

    /// <summary>
    /// The stored value counts six-second units, ten per minute, so dividing by 10 gives minutes
    /// and the remaining seconds are dropped. The date part is fixed at 1 January of year 10.
    /// Values of 14400 or more give an hour of 24 or above, and the DateTime constructor throws.
    /// </summary>
    public static DateTime ReadTime(byte[] data, int offset)
    {
        var minutes = ReadUInt16(data, offset) / 10;
        return new DateTime(10, 1, 1, minutes / 60, minutes % 60, 0);
    }

    /// <summary>
    /// Decodes eight bytes as a little-endian IEEE double. Null data gives 0.0.
    /// </summary>
    public static double ReadDoubleValue(byte[] data, int offset)
    {
        if (data == null)
        {
            return 0.0;
        }
        MemoryStream memoryStream = new MemoryStream(data, offset, 8, writable: true);
        try
        {
            BinaryReader binaryReader = new BinaryReader(memoryStream);
            return binaryReader.ReadDouble();
        }
        finally
        {
            ((IDisposable)memoryStream).Dispose();
        }
    }

    /// <summary>
    /// The signed 32-bit count is in six-second units; for example, 10 gives one minute.
    /// </summary>
    public static TimeSpan ReadDuration(byte[] data, int offset)
    {
        return new TimeSpan((long)(ReadInt32(data, offset) * 6 * 10000000.0));
    }

    /// <summary>
    /// Uses the same six-second units as ReadDuration, added to the 31 December 1983 origin.
    /// </summary>
    public static DateTime ReadDateFromTicks(byte[] data, int offset)
    {
        return new DateTime(1983, 12, 31, 0, 0, 0) + new TimeSpan(ReadInt32(data, offset) * 6 * 10000000L);
    }

    public static byte[] ReadEightBytes(Stream stream)
    {
        byte[] result = ReadBytesChecked(stream, 8);
        return result;
    }

    /// <summary>
    /// Returns true only when the first eight bytes equal the fixed signature below. An array
    /// shorter than eight bytes throws IndexOutOfRangeException.
    /// </summary>
    public static bool IsCompoundFile(byte[] data)
    {
        if (data[0] == 208 && data[1] == 207 && data[2] == 17 && data[3] == 224 && data[4] == 161 && data[5] == 177 && data[6] == 26 && data[7] == 225)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Each byte is shifted into its own eight bits, least significant first, so adding gives the
    /// same result as OR-ing.
    /// </summary>
    public static long ReadInt64FromStream(Stream stream)
    {
        byte[] array = ReadBytesChecked(stream, 8);
        long value = 0L;
        for (var i = 0; i < 8; i++)
        {
            value += (long)array[i] << 8 * i;
        }
        return value;
    }

    public static long ReadInt64(byte[] data, int offset)
    {
        long value = 0L;
        for (var i = 0; i < 8; i++)
        {
            value += (long)data[offset + i] << 8 * i;
        }
        return value;
    }

    /// <summary>
    /// Reads a little-endian 64-bit Windows file time from the stream and converts it to local
    /// time.
    /// </summary>
    public static DateTime ReadFileTime(Stream stream)
    {
        long fileTime = ReadInt64FromStream(stream);
        return DateTime.FromFileTime(fileTime);
    }

    public static DateTime ReadFileTimeLocal(byte[] data, int offset)
    {
        long fileTime = ReadInt64(data, offset);
        return DateTime.FromFileTime(fileTime);
    }

    /// <summary>
    /// Decodes the file time the same way as ReadFileTimeLocal, but the result stays in UTC.
    /// </summary>
    public static DateTime ReadFileTimeUtc(byte[] data, int offset)
    {
        long fileTimeUtc = ReadInt64(data, offset);
        return DateTime.FromFileTimeUtc(fileTimeUtc);
    }

    /// <summary>
    /// Reads an OLE Automation date: a double counting days from 30 December 1899, with the
    /// fraction giving the time of day.
    /// </summary>
    public static DateTime ReadOADate(byte[] data, int offset)
    {
        double d = ReadDoubleValue(data, offset);
        return DateTime.FromOADate(d);
    }

    /// <summary>
    /// Writes the low two bytes, least significant first. Higher bits are dropped, so 65536 writes
    /// 00 00.
    /// </summary>
    public static void WriteUInt16(int value, byte[] buffer, int offset)
    {
        uint bits = (uint)value;
        for (var j = 0; j < 2; j++)
        {
            buffer[offset + j] = (byte)bits;
            bits >>= 8;
        }
    }

    public static void WriteInt32(int value, byte[] buffer, int offset)
    {
        uint bits = (uint)value;
        for (var j = 0; j < 4; j++)
        {
            buffer[offset + j] = (byte)bits;
            bits >>= 8;
        }
    }

    /// <summary>
    /// Only eight bytes are written, so the sign bits that an arithmetic shift brings in are never
    /// stored.
    /// </summary>
    public static void WriteInt64(long value, byte[] buffer, int offset)
    {
        for (var j = 0; j < 8; j++)
        {
            buffer[offset + j] = (byte)value;
            value >>= 8;
        }
    }

    /// <summary>
    /// Target must have room for source.Length bytes starting at offset.
    /// </summary>
    public static void CopyBytes(byte[] source, byte[] target, int offset)
    {
        for (var j = 0; j < source.Length; j++)
        {
            target[offset + j] = source[j];
        }
    }

    /// <summary>
    /// Returns the UTF-16LE bytes followed by four zero bytes, which supply the 00 00 terminator
    /// that FindUnicodeTerminator stops at.
    /// </summary>
    public static byte[] GetUnicodeBytes(string text)
    {
        if (text == null)
        {
            return null;
        }
        var bytes = Encoding.Unicode.GetBytes(text);
        var size = bytes.Length + 4;
        byte[] array = new byte[size];
        Array.Copy(bytes, array, bytes.Length);
        return array;
    }

    public static byte[] GetUtf8Bytes(string text)
    {
        if (text == null)
        {
            return null;
        }
        return Encoding.UTF8.GetBytes(text);
    }

    /// <summary>
    /// Builds eight bytes: a 32-bit code 2 followed by the 32-bit value. CreateIntBlockType3
    /// differs only in writing code 3.
    /// </summary>
    public static byte[] CreateIntBlock(int value)
    {
        byte[] array = new byte[8];
        WriteInt32(2, array, 0);
        WriteInt32(value, array, 4);
        return array;
    }

    public static byte[] CreateIntBlockType3(int value)
    {
        byte[] array = new byte[8];
        WriteInt32(3, array, 0);
        WriteInt32(value, array, 4);
        return array;
    }

    /// <summary>
    /// Builds twelve bytes: code 64, then the local file time at offset 4. DateTime.MinValue gives
    /// null.
    /// </summary>
    public static byte[] CreateFileTimeBlock(DateTime value)
    {
        if (value == DateTime.MinValue)
        {
            return null;
        }
        byte[] array = new byte[12];
        WriteInt32(64, array, 0);
        WriteInt64(value.ToFileTime(), array, 4);
        return array;
    }

    /// <summary>
    /// This is the inverse of ReadDateTime: units go at offset 0 and days at offset 2, both counted
    /// from 31 December 1983. MinValue becomes all 0xFF, which ReadDateTime reads back as no date.
    /// For example, 1 January 1984 00:01:30 gives days 1 and units 15.
    /// </summary>
    public static byte[] CreateDateBytes(DateTime value)
    {
        if (value == DateTime.MinValue)
        {
            return new byte[4] { 255, 255, 255, 255 };
        }
        byte[] array = new byte[4];
        TimeSpan timeSpan = value - new DateTime(1983, 12, 31, 0, 0, 0);
        var days = (int)timeSpan.TotalDays;
        var units = (int)(timeSpan.Subtract(new TimeSpan(days, 0, 0, 0, 0)).Ticks / 60000000);
        WriteUInt16(units, array, 0);
        WriteUInt16(days, array, 2);
        return array;
    }

    /// <summary>
    /// Stores the time of day in six-second units, which ReadTime divides by 10 to get minutes; for
    /// example, 01:00:00 gives 600.
    /// </summary>
    public static byte[] CreateTimeBytes(DateTime value)
    {
        if (value == DateTime.MinValue)
        {
            return null;
        }
        var array = new byte[2];
        var units = (int)value.TimeOfDay.TotalSeconds / 6;
        WriteUInt16(units, array, 0);
        return array;
    }

    /// <summary>
    /// Builds eight bytes with code 11 first. True is stored as -1 in the value field and false as
    /// 0.
    /// </summary>
    public static byte[] CreateBoolBlock(bool value)
    {
        if (!value)
        {
            return new byte[8] { 11, 0, 0, 0, 0, 0, 0, 0 };
        }
        return new byte[8] { 11, 0, 0, 0, 255, 255, 255, 255 };
    }

    /// <summary>
    /// ReadBool looks only at the first byte and treats any value other than 1 as false.
    /// </summary>
    public static byte[] CreateBoolBytes(bool value)
    {
        if (!value)
        {
            return new byte[2];
        }
        return new byte[2] { 1, 0 };
    }

    public static byte[] CreateShortBytes(int value)
    {
        var array = new byte[2];
        WriteUInt16(value, array, 0);
        return array;
    }

    public static byte[] CreateIntBytes(int value)
    {
        var array = new byte[4];
        WriteInt32(value, array, 0);
        return array;
    }

    /// <summary>
    /// Builds twelve bytes: code 5 in the first byte with the rest of the first four bytes zero,
    /// then the little-endian double at offset 4.
    /// </summary>
    public static byte[] CreateDoubleBlock(double value)
    {
        var array = new byte[12];
        array[0] = 5;
        MemoryStream memoryStream = new MemoryStream(array, 4, 8, writable: true);
        try
        {
            BinaryWriter binaryWriter = new BinaryWriter(memoryStream);
            binaryWriter.Write(value);
        }
        finally
        {
            ((IDisposable)memoryStream).Dispose();
        }
        return array;
    }

    public static byte[] CreateDoubleBytes(double value)
    {
        var array = new byte[8];
        MemoryStream memoryStream = new MemoryStream(array);
        try
        {
            BinaryWriter binaryWriter = new BinaryWriter(memoryStream);
            binaryWriter.Write(value);
        }
        finally
        {
            ((IDisposable)memoryStream).Dispose();
        }
        return array;
    }

    /// <summary>
    /// Writes 65 and 30 as two 32-bit words, then UTF-16LE text at offset 8. The text area is
    /// rounded up so at least two zero bytes follow the text; for example, "ab" (4 bytes) gives a
    /// 16-byte block. Null or empty text gives null.
    /// </summary>
    public static byte[] CreateStringBlock(string text)
    {
        if (text == null || text.Length == 0)
        {
            return null;
        }
        byte[] bytes = Encoding.Unicode.GetBytes(text);
        int size = (bytes.Length / 4 + 1) * 4 + 8;
        byte[] array = new byte[size];
        WriteInt32(65, array, 0);
        WriteInt32(30, array, 4);
        Array.Copy(bytes, 0, array, 8, bytes.Length);
        return array;
    }

    /// <summary>
    /// A null key returns defaultValue before the table is touched, because Hashtable.ContainsKey
    /// throws on null.
    /// </summary>
    public static object GetHashValue(Hashtable table, object key, object defaultValue)
    {
        if (key != null && table.ContainsKey(key))
        {
            return table[key];
        }
        return defaultValue;
    }

    public static BOOL ReadBool(byte[] data, int offset)
    {
        if (data[offset] != 1)
        {
            return BOOL.False;
        }
        return BOOL.True;
    }

    /// <summary>
    /// Starts renumbering at the page sheet with parent ID 0. A page with no PageSheet record is
    /// left unchanged.
    /// </summary>
    public static void RenumberPageShapes(RecordNode page)
    {
        RecordNode pageSheet = page.GetReader(VisioStreamRecord.PageSheet);
        if (pageSheet != null)
        {
            RenumberShapes(pageSheet, page, 0);
        }
    }

    /// <summary>
    /// Collects children of the plain, group, foreign and guide shape types, in child order, whose
    /// first attribute holds parentId as a 32-bit value at byte 10.
    /// </summary>
    private static ChunkCollection FindShapesByParent(int parentId, RecordNode page)
    {
        var shapes = new ChunkCollection();
        foreach (RecordNode item in page.GetChildren())
        {
            if (item.GetTypedHeader() == VisioStreamRecord.Shape || item.GetTypedHeader() == VisioStreamRecord.ShapeGroup || item.GetTypedHeader() == VisioStreamRecord.ShapeForeign || item.GetTypedHeader() == VisioStreamRecord.ShapeGuide)
            {
                if (item.GetAttributes().Count > 0)
                {
                    BlockSegment segment = item.GetAttributes()[0];
                    var id = ReadInt32(segment.GetData(), 10);
                    if (id == parentId)
                    {
                        shapes.mmf(item);
                    }
                }
            }
        }
        return shapes;
    }

    /// <summary>
    /// The sheet's sorted IDs are matched to the child shapes in order and each ID is handed to vba
    /// on the shape's first attribute header. Shapes beyond the ID count are left unchanged, and
    /// each group recurses using its new ID as the parent. For example, IDs {3, 7} and three
    /// children renumber only the first two, to 3 and 7.
    /// </summary>
    private static void RenumberShapes(RecordNode sheet, RecordNode page, int parentId)
    {
        var ids = GetShapeIds(sheet);
        if (ids.Length == 0)
        {
            return;
        }
        var shapes = FindShapesByParent(parentId, page);
        for (var j = 0; j < shapes.Count; j++)
        {
            var shape = shapes[j];
            if (j >= ids.Length)
            {
                return;
            }

            var id = ids[j];
            shape.GetAttributes()[0].GetHeader().vba(id);
            if (shape.GetTypedHeader() == VisioStreamRecord.ShapeGroup)
            {
                RenumberShapes(shape, page, id);
            }
        }
    }

    /// <summary>
    /// Reads the leading 32-bit value of every ShapeID section and returns the values sorted
    /// ascending. Duplicates are kept.
    /// </summary>
    private static int[] GetShapeIds(RecordNode sheet)
    {
        ArrayList arrayList = new ArrayList();
        foreach (BlockSegment item in sheet.GetAttributes())
        {
            if (item.GetChunkObject() == VisioSectionType.ShapeID)
            {
                var id = ReadInt32(item.GetData(), 0);
                arrayList.Add(id);
            }
        }
        arrayList.Sort();
        var array = new int[arrayList.Count];
        arrayList.CopyTo(array);
        return array;
    }

    /// <summary>
    /// Each flag byte governs the next eight items, lowest bit first: a set bit means one literal
    /// byte, a clear bit means a two-byte back-reference. Every byte written to the output is also
    /// stored in the 4096-byte window at position &amp; 0xFFF.
    /// </summary>
    public static void DecompressLz(Stream input, Stream output)
    {
        var window = new byte[4096];
        var position = 0;
        while (true)
        {
            var flags = input.ReadByte();
            if (flags == -1)
            {
                break;
            }
            for (var bit = 1; bit < 256; bit <<= 1)
            {
                if ((flags & bit) > 0)
                {
                    var literal = input.ReadByte();
                    // A literal that is missing at the end of the stream is skipped, and the
                    // remaining bits of the flag byte then find the stream empty as well.
                    if (literal != -1)
                    {
                        var b = (byte)literal;
                        window[position & 0xFFF] = b;
                        position++;
                        output.WriteByte(b);
                    }
                    continue;
                }
                // For a back-reference, the length is the low nibble of the second byte plus 3,
                // giving 3 to 18. The 12-bit start is the high nibble of the second byte combined
                // with the first byte, then advanced by 18 modulo 4096. For example, 0x05, 0x12
                // gives start 261, which becomes 279, with length 5.
                var low = input.ReadByte();
                var high = input.ReadByte();
                if (low == -1 || high == -1)
                {
                    // A missing byte ends only the current flag group. The outer loop then reaches
                    // end of stream on its next read.
                    break;
                }
                var length = (high & 0xF) + 3;
                var start = (high & 0xF0) * 16 + low;
                start = ((start <= 4078) ? (start + 18) : (start - 4078));
                // Copying one byte at a time through the window lets a reference overlap the bytes
                // it is producing, so a short pattern can repeat.
                for (var k = 0; k < length; k++)
                {
                    window[position + k & 0xFFF] = window[start + k & 0xFFF];
                    var b = window[start + k & 0xFFF];
                    output.WriteByte(b);
                }
                position += length;
            }
        }
    }
}
