using System.IO;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System;

internal sealed class PropertySetSerializer
{
    private readonly PropertyCollection properties;
    private readonly int codePage;
    private Guid formatId = Guid.Empty;

    private PropertySetSerializer(Guid formatId) {
        this.formatId = formatId;
        properties = new PropertyCollection();
    }
    // Constructor.
    public PropertySetSerializer(Guid formatId, int defaultCodePage) : this(formatId){
        if (defaultCodePage <= 0) {
            throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1579634270));
        }
        codePage = defaultCodePage;
    }

    // Constructor.
    public PropertySetSerializer(Guid formatId, BinaryReader reader) : this(formatId) {
        long num = reader.BaseStream.Position;
        reader.ReadInt32();
        List<Range3> list = new List<Range3>();
        int num2 = reader.ReadInt32();
        for (int i = 0; i < num2; i++) {
            list.Add(new Range3(reader));
        }
        codePage = 1252;
        int num3 = FindOffset(list, 1);
        if (num3 != -1) {
            reader.BaseStream.Position = num + num3;
            object o = ReadValue(reader, 0);
            if (o is short) {
                short num4 = (short)o;
                codePage = (int)((uint)num4 & 0xFFFFu);
            }
        }

        Dictionary<int, string> dictionary = new Dictionary<int, string>();
        int num5 = FindOffset(list, 0);
        if (num5 != -1) {
            reader.BaseStream.Position = num + num5;
            ReadDictionary(reader, dictionary, codePage);
        }

        foreach (Range3 item in list) {
            long num6 = item.Begin & 0xFFFFFFFFL;
            if (num6 >= 2 && num6 <= 2147483647L) {
                reader.BaseStream.Position = num + item.Length;
                object? obj = ReadValue(reader, codePage);
                if (obj != null) {
                    dictionary.TryGetValue(item.Begin, out var value);
                    properties.bkzl(new TaggedValue3(item.Begin, value, obj));
                }
            }
        }
    }

    public static Guid FirstFormatId = new Guid(StringDecoder2.GetString(1579634259));
    public static Guid SecondFormatId = new Guid(StringDecoder2.GetString(1579634180));
    public static Guid DictionaryFormatId = new Guid(StringDecoder2.GetString(1579634233));

    // Hàm.
    private static int FindOffset(List<Range3> blocks, int type) {
        for (int i = 0; i < blocks.Count; i++) {
            Range3 block = blocks[i];
            if (block.Begin == type) {
                return block.Length;
            }
        }
        return -1;
    }

    public byte[] Serialize() {
        MemoryStream memoryStream = new MemoryStream();
        BinaryWriter binaryWriter = new BinaryWriter(memoryStream);
        int num = 16 + 8 * properties.bkzk();
        int num2 = (properties.bkzo() || formatId.Equals(DictionaryFormatId)) ? 1 : 0;
        if (num2 != 0) {
            int num3 = num + 8;
            num = num3;
        }
        memoryStream.Position = num;
        List<Range3> list = new List<Range3>();
        if (num2 != 0) {
            list.Add(new Range3(0, (int)memoryStream.Position));
            WriteDictionary(binaryWriter, properties, codePage);
        }

        list.Add(new Range3(1, (int)memoryStream.Position));
        WriteValue(binaryWriter, (short)codePage, codePage, writeTypeInfo: true);
        for (int num4 = 0; num4 < properties.bkzk(); num4++) {
            TaggedValue3 property = properties[num4];
            list.Add(new Range3(property.Id, (int)memoryStream.Position));
            WriteValue(binaryWriter, property.Payload, codePage, writeTypeInfo: true);
        }

        memoryStream.Position = 0L;
        binaryWriter.Write((int)memoryStream.Length);
        binaryWriter.Write(list.Count);
        for (int num5 = 0; num5 < list.Count; num5++) {
            list[num5].WriteTo(binaryWriter);
        }
        return memoryStream.ToArray();
    }

    // Hàm.
    public PropertyCollection GetProperties() {
        return properties;
    }

    // Hàm.
    public Guid GetFormatId() {
        return formatId;
    }

    // Hàm.
    public int GetCodePage() {
        return codePage;
    }

    // Hàm.
    private static void ReadDictionary(BinaryReader reader, Dictionary<int, string> dicPropNamesById, int codepage) {
        int num = reader.ReadInt32();
        for (int i = 0; i < num; i++) {
            int key = reader.ReadInt32();
            string text = ReadString(reader, codepage);
            if (!UtilityHelpers.HasLength(text)) {
                break;
            }
            dicPropNamesById.Add(key, text);
        }
    }

    // Hàm.
    private static void WriteDictionary(BinaryWriter writer, PropertyCollection dicProps, int codepage) {
        writer.Write(dicProps.bkzp());
        for (int i = 0; i < dicProps.bkzk(); i++) {
            TaggedValue3 property = dicProps[i];
            if (property.IsValidName()) {
                writer.Write(property.Id);
                WriteString(writer, property.Name, codepage);
            }
        }
    }

    // Hàm.
    private static object? ReadValue(BinaryReader reader, int codepage) {
        System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
        System.Runtime.InteropServices.VarEnum varEnum = (System.Runtime.InteropServices.VarEnum)reader.ReadInt32();
        switch (varEnum) {
        case System.Runtime.InteropServices.VarEnum.VT_I2:
            return reader.ReadInt16();
        case System.Runtime.InteropServices.VarEnum.VT_I4:
            return reader.ReadInt32();
        case System.Runtime.InteropServices.VarEnum.VT_UI4:
            return reader.ReadUInt32();
        case System.Runtime.InteropServices.VarEnum.VT_LPSTR:
            return ReadAnsiString(reader, codepage);
        case System.Runtime.InteropServices.VarEnum.VT_LPWSTR: {
            string result = ReadUnicodeString(reader);
            Stream baseStream = reader.BaseStream;
            int count = 4;
            UtilityHelpers.AlignPosition(baseStream, count);
            return result;
        }
        case System.Runtime.InteropServices.VarEnum.VT_FILETIME: {
            long ticks = reader.ReadInt64();
            if (ticks <= DateTime.MinValue.Ticks || ticks > DateTime.MaxValue.Ticks) {
                return DateTime.MinValue;
            }
            return UtilityHelpers.TicksToDateTime(ticks, StringDecoder2.GetString(1579634386));
        }
        case System.Runtime.InteropServices.VarEnum.VT_BOOL:
            return reader.ReadInt16() != 0;
        case System.Runtime.InteropServices.VarEnum.VT_R8:
            return reader.ReadDouble();
        case System.Runtime.InteropServices.VarEnum.VT_BLOB: {
            int count2 = ReadCount(reader, 1);
            return reader.ReadBytes(count2);
        }
        case System.Runtime.InteropServices.VarEnum.VT_VARIANT | System.Runtime.InteropServices.VarEnum.VT_VECTOR: {
            int num = ReadCount(reader, 4);
            object[] array = new object[num];
            for (int i = 0; i < num; i++) {
                array[i] = ReadValue(reader, codepage);
            }
            return array;
        }
        case System.Runtime.InteropServices.VarEnum.VT_LPSTR | System.Runtime.InteropServices.VarEnum.VT_VECTOR: {
            int num2 = ((codepage != 1200) ? codepage : 1252);
            return ReadStringArray(reader, num2);
        }
        case System.Runtime.InteropServices.VarEnum.VT_LPWSTR | System.Runtime.InteropServices.VarEnum.VT_VECTOR:
            return ReadStringArray(reader, 1200);
        default:
            return null;
        }
    }

    // Hàm.
    private static int ReadCount(BinaryReader reader, int elementSize) {
        int count = reader.ReadInt32();
        Stream stream = reader.BaseStream;
        if (count < 0 || (stream.CanSeek && count > (stream.Length - stream.Position) / elementSize)) {
            throw new EndOfStreamException();
        }
        return count;
    }

    // Hàm.
    private static string[] ReadStringArray(BinaryReader reader, int codepage) {
        int num = ReadCount(reader, 4);
        string[] array = new string[num];
        for (int i = 0; i < num; i++) {
            array[i] = ReadString(reader, codepage);
        }
        return array;
    }

    // Hàm.
    private static void WriteValue(BinaryWriter writer, object? obj, int codepage, bool writeTypeInfo) {
        bool flag = false;
        try {
            if (obj is string s) {
                if (codepage == 1200) {
                    writer.Write(31);
                } else {
                    writer.Write(30);
                }
                WriteString(writer, s, codepage);
            } else if (obj is short) {
                writer.Write(2);
                writer.Write((short)obj);
            } else if (obj is int) {
                writer.Write(3);
                writer.Write((int)obj);
            } else if (obj is uint) {
                writer.Write(19);
                writer.Write((uint)obj);
            } else if (obj is double) {
                writer.Write(5);
                writer.Write((double)obj);
            } else if (obj is bool) {
                writer.Write(11);
                writer.Write(((bool)obj) ? ((short)(-1)) : ((short)0));
            } else if (obj is DateTime dateTime) {
                writer.Write(64);
                if (dateTime == DateTime.MinValue) {
                    writer.Write(0L);
                } else {
                    writer.Write(UtilityHelpers.DateTimeToTicks(dateTime, StringDecoder2.GetString(1580460384)));
                }
            } else if (obj is byte[] bytes) {
                writer.Write(65);
                writer.Write(bytes.Length);
                writer.Write(bytes);
            } else if (obj is string[] array) {
                if (codepage == 1200) {
                    writer.Write(4127);
                } else {
                    writer.Write(4126);
                }
                writer.Write(array.Length);
                foreach (string s2 in array) {
                    WriteString(writer, s2, codepage);
                }
            } else {
                if (!(obj is object[] array2)) {
                    throw new NotSupportedException(StringDecoder2.GetString(1579634406));
                }
                writer.Write(4108);
                writer.Write(array2.Length);
                object[] array3 = array2;
                foreach (object objContent in array3) {
                    WriteValue(writer, objContent, codepage, writeTypeInfo: false);
                }
            }
        } catch {
            flag = true;
            throw;
        } finally {
            if (!flag && writeTypeInfo) {
                UtilityHelpers.AlignPosition(writer.BaseStream, 4);
            }
        }
    }

    // Hàm.
    private static string ReadAnsiString(BinaryReader reader, int codepage) {
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        int num = reader.ReadInt32();
        if (!UtilityHelpers.CanReadBytes(reader, num)) {
            num = 0;
        }
        byte[] bytes = reader.ReadBytes(num);
        return Encoding.GetEncoding(codepage).GetString(bytes, 0, num).TrimEnd('\0');
    }

    // Hàm.
    private static void WriteAnsiString(BinaryWriter writer, string s, int codepage) {
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        s += StringDecoder2.GetString(1580726296);
        byte[] bytes = Encoding.GetEncoding(codepage).GetBytes(s);
        writer.Write(bytes.Length);
        writer.Write(bytes);
    }

    // Hàm.
    private static string ReadUnicodeString(BinaryReader reader) {
        int count = ReadCount(reader, 2) * 2;
        byte[] bytes = reader.ReadBytes(count);
        return Encoding.Unicode.GetString(bytes, 0, count - 2);
    }

    // Hàm.
    private static void WriteUnicodeString(BinaryWriter writer, string s) {
        writer.Write(s.Length + 1);
        writer.Write(Encoding.Unicode.GetBytes(s));
        writer.Write((short)0);
    }

    // Hàm.
    private static string ReadString(BinaryReader reader, int codepage) {
        string result;
        if (codepage == 1200) {
            result = ReadUnicodeString(reader);
            UtilityHelpers.AlignPosition(reader.BaseStream, 4);
        } else {
            result = ReadAnsiString(reader, codepage);
        }
        return result;
    }

    // Hàm.
    private static void WriteString(BinaryWriter writer, string s, int codepage) {
        if (codepage == 1200) {
            WriteUnicodeString(writer, s);
            UtilityHelpers.AlignPosition(writer.BaseStream, 4);
        } else {
            WriteAnsiString(writer, s, codepage);
        }
    }
}
