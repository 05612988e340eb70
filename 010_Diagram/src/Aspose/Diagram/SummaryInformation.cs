/*
 * Reads and writes a property-set stream made of a header, a format id and a table of section ids
 * and offsets, with each section parsed by PropertySection. Load separately parses one section's
 * bytes into properties keyed by id. It resolves names through the section's dictionary and
 * decodes strings with the section's code page. Properties and NamedProperties return the live
 * tables.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;

namespace Aspose.Diagram;

internal sealed class SummaryInformation
{
    private Hashtable properties = new Hashtable();

    private Hashtable dictionary = new Hashtable();

    private Hashtable namedProperties = new Hashtable();

    private int codePage;

    private Encoding encoding;

    private Guid formatId = Guid.Empty;

    private ShapeList3 sections = new ShapeList3();

    internal SummaryInformation()
    {
    }

    internal SummaryInformation(Stream stream)
    {
        // Parsing always starts at the beginning of the stream, whatever its current position.
        stream.Position = 0L;
        BinaryReader binaryReader = new BinaryReader(stream, Encoding.Unicode);
        binaryReader.ReadUInt16();
        // A nonzero second field stops parsing and leaves no sections.
        if (binaryReader.ReadUInt16() != 0)
        {
            return;
        }
        binaryReader.ReadUInt32();
        formatId = new Guid(binaryReader.ReadBytes(16));
        int count = binaryReader.ReadInt32();
        // Each table entry is 20 bytes, a 16-byte id plus a 4-byte offset, so the count must fit
        // in the bytes that remain: with 68 bytes in all and 28 used by the header, the count can
        // be at most 2.
        if (count < 0 || count > (binaryReader.BaseStream.Length - binaryReader.BaseStream.Position) / 20)
        {
            throw new InvalidDataException();
        }
        Guid[] sectionIds = new Guid[count];
        int[] sectionOffsets = new int[count];
        for (int i = 0; i < count; i++)
        {
            sectionIds[i] = new Guid(binaryReader.ReadBytes(16));
            sectionOffsets[i] = binaryReader.ReadInt32();
        }
        // The whole table is read before any seeking, because reading a section moves the stream
        // to that section's offset.
        for (int j = 0; j < count; j++)
        {
            binaryReader.BaseStream.Position = sectionOffsets[j];
            sections.Add(new PropertySection(sectionIds[j], binaryReader));
        }
    }

    internal ShapeList3 Sections()
    {
        return sections;
    }

    internal void Save(Stream stream)
    {
        BinaryWriter binaryWriter = new BinaryWriter(stream, Encoding.Unicode);
        binaryWriter.Write((ushort)65534);
        binaryWriter.Write((ushort)0);
        binaryWriter.Write(131333u);
        binaryWriter.Write(formatId.ToByteArray());
        binaryWriter.Write(sections.Count);
        // Section data starts right after the table. When writing begins at position 0, the header
        // leaves the stream at 28; with 2 sections the first offset is then 68, and the second is
        // 68 plus the length of the first section.
        int dataStart = (int)stream.Position + 20 * sections.Count;
        // Section bytes are gathered in this buffer while the table is written, then appended
        // after the table in the same order.
        MemoryStream memoryStream = new MemoryStream();
        for (int i = 0; i < sections.Count; i++)
        {
            binaryWriter.Write(sections[i].yuf().ToByteArray());
            int value = dataStart + (int)memoryStream.Length;
            binaryWriter.Write(value);
            byte[] sectionData = sections[i].yud();
            memoryStream.Write(sectionData, 0, sectionData.Length);
        }
        stream.Write(memoryStream.GetBuffer(), 0, (int)memoryStream.Length);
    }

    public void Load(byte[] data, int offset)
    {
        // Offsets in the id table are relative to this start, which is added back for each lookup.
        int start = offset;
        BinaryConverter.ReadInt32(data, offset);
        offset += 4;
        int count = BinaryConverter.ReadInt32(data, offset);
        offset += 4;
        // Each id/offset pair takes 8 bytes, so the count is capped by the bytes left; a repeated
        // id makes Hashtable.Add throw.
        if (count < 0 || count > (data.Length - offset) / 8)
        {
            throw new InvalidDataException();
        }
        Hashtable offsets = new Hashtable(count);
        for (int k = 0; k < count; k++)
        {
            int key = BinaryConverter.ReadInt32(data, offset);
            offset += 4;
            int value = BinaryConverter.ReadInt32(data, offset);
            offset += 4;
            offsets.Add(key, value);
        }
        properties.Clear();
        namedProperties.Clear();
        object property = null;
        // Id 1 holds the code page and is read first, because the dictionary and the string
        // properties are decoded with it.
        if (offsets.ContainsKey(1))
        {
            property = ReadProperty(data, (int)offsets[1] + start);
            if (property != null)
            {
                codePage = (int)property;
                encoding = Encoding.GetEncoding(codePage);
            }
        }
        if (offsets.ContainsKey(0))
        {
            dictionary = ReadDictionary(data, (int)offsets[0] + start);
        }
        // Only ids above 1 become properties, and values of an unknown type come back null and are
        // dropped. A property is also stored under its dictionary name when one exists; if two ids
        // share a name, Add throws.
        foreach (int id in offsets.Keys)
        {
            if (id > 1)
            {
                property = ReadProperty(data, (int)offsets[id] + start);
                if (property != null)
                {
                    properties.Add(id, property);
                    if (dictionary.ContainsKey(id))
                    {
                        namedProperties.Add(dictionary[id], property);
                    }
                }
            }
        }
    }

    public Hashtable Properties()
    {
        return properties;
    }

    public void SetProperties(Hashtable value)
    {
        properties = value;
    }

    public Hashtable NamedProperties()
    {
        return namedProperties;
    }

    public void SetNamedProperties(Hashtable value)
    {
        namedProperties = value;
    }

    public int CodePage()
    {
        return codePage;
    }

    private object ReadProperty(byte[] data, int offset)
    {
        object result = null;
        // A 4-byte type tag comes before each value; a tag that matches no case yields null.
        PropertyType propertyType = (PropertyType)BinaryConverter.ReadInt32(data, offset);
        offset += 4;
        switch (propertyType)
        {
            case PropertyType.EJ:
                result = (int)BinaryConverter.ReadUInt16(data, offset);
                break;
            case PropertyType.FJ:
                result = BinaryConverter.ReadInt32(data, offset);
                break;
            case PropertyType.Vc:
            {
                if (BinaryConverter.ReadInt32(data, offset) != 0)
                {
                    result = true;
                }
                else
                {
                    result = false;
                }

                break;
            }
            case PropertyType.Zc:
                result = BinaryConverter.ReadFileTimeUtc(data, offset);
                break;
            case PropertyType.Dd:
            {
                int length = BinaryConverter.ReadInt32(data, offset);
                offset += 4;
                result = ReadCodePageString(data, offset, length);
                break;
            }
            // Both kinds are a 4-byte length followed by raw bytes, which are copied out after
            // checking that the length fits the data.
            case PropertyType.FJa:
            case PropertyType.GJ:
            {
                int length = BinaryConverter.ReadInt32(data, offset);
                offset += 4;
                if (length < 0 || offset < 0 || length > data.Length - offset)
                {
                    throw new InvalidDataException();
                }
                byte[] bytes = new byte[length];
                for (int i = 0; i < length; i++)
                {
                    bytes[i] = data[offset + i];
                }
                result = bytes;
                break;
            }
            case PropertyType.Aq:
                result = BinaryConverter.ReadDoubleValue(data, offset);
                break;
        }
        return result;
    }

    private Hashtable ReadDictionary(byte[] data, int offset)
    {
        Hashtable hashtable = new Hashtable();
        // Each entry is an id, a length and a name. With code page 1200 the length counts two-byte
        // characters and the name is decoded as UTF-16; otherwise the length counts bytes.
        int count = BinaryConverter.ReadInt32(data, offset);
        offset += 4;
        for (int i = 0; i < count; i++)
        {
            int key = BinaryConverter.ReadInt32(data, offset);
            offset += 4;
            int length = BinaryConverter.ReadInt32(data, offset);
            offset += 4;
            string value;
            if (codePage == 1200)
            {
                value = ReadUnicodeString(data, offset, length);
            }
            else
            {
                value = ReadCodePageString(data, offset, length);
            }
            hashtable.Add(key, value);
            if (codePage == 1200)
            {
                // Odd lengths are rounded up so that the advance stays a multiple of 4: 5
                // characters skip 12 bytes, and 4 characters skip 8.
                offset += ((length % 2 != 0) ? ((length + 1) * 2) : (length * 2));
            }
            else
            {
                offset += length;
            }
        }
        return hashtable;
    }

    private static string ReadUnicodeString(byte[] data, int offset, int length)
    {
        // Reads one character fewer than length by dropping the last two-byte unit: a length of 5
        // reads 8 bytes, which is 4 characters.
        int count = length * 2;
        return Encoding.Unicode.GetString(data, offset, count - 2);
    }

    private string ReadCodePageString(byte[] data, int offset, int length)
    {
        int count = length;
        // The byte count is clipped to what remains in the data, so a length that is too long
        // reads only to the end.
        if (count > data.Length - offset)
        {
            count = data.Length - offset;
        }
        string text = Encoding.GetEncoding(codePage).GetString(data, offset, count);
        // One string from the string table is removed from the decoded text.
        return text.Replace(StringTable.GetString2(-231396453), string.Empty);
    }
}
