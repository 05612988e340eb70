/*
 * Base for glyph lookup tables that keep a 32-bit offset as version and read their body later
 * through ReadFrom. ReadTable refuses a table whose stored value is zero before it reads. The
 * helpers read a count-prefixed list of 16-bit values and 4-character ASCII tags paired with
 * 16-bit values.
 */
using System.Collections.Generic;

internal abstract class GlyphTableBase
{
    protected uint version;

    internal abstract void ReadFrom(BinaryFontReader reader);

    protected GlyphTableBase(long offset)
    {
        // The offset is truncated to 32 bits.
        version = (uint)offset;
    }

    protected GlyphTableBase(long baseOffset, long offset)
    {
        // A zero relative offset is rejected here, and a zero stored value is rejected again by
        // ReadTable.
        if (offset == 0L)
        {
            throw new FontException2(StringDecoder.GetString(1905190137));
        }

        version = (uint)(baseOffset + offset);
    }

    public uint GetVersion()
    {
        return version;
    }

    internal static Dictionary<string, long> ReadNameLongDictionary(int count, BinaryFontReader reader)
    {
        Dictionary<string, long> result = new Dictionary<string, long>();
        int i = 0;
        while (i < count)
        {
            string name = reader.ReadAscii(4);
            long value = reader.ReadUInt16();
            // Dictionary.Add throws when a tag repeats, so duplicate tags stop the read.
            result.Add(name, value);
            i++;
        }
        return result;
    }

    internal static List<ushort> ReadUShortList(BinaryFontReader reader)
    {
        // The 16-bit count limits the list to 65535 values, and a count of 0 gives an empty list.
        ushort count = reader.ReadUInt16();
        List<ushort> result = new List<ushort>(count);
        for (int i = 0; i < count; i++)
        {
            result.Add(reader.ReadUInt16());
        }
        return result;
    }

    internal static T ReadTable<T>(T table, BinaryFontReader reader) where T : GlyphTableBase
    {
        if (table.GetVersion() == 0u)
        {
            throw new FontException2(StringDecoder.GetString(1905190137));
        }

        table.ReadFrom(reader);
        return table;
    }

    /// <summary>
    /// Creates a new list of lookup sets.
    /// </summary>
    /// <param name="reader">Reader of the font data.</param>
    /// <returns>List of lookup sets.</returns>
    internal static List<SetType> CreateSetList<SetType, RuleTableType>(BinaryFontReader reader)
        where SetType : new()
        where RuleTableType : GlyphTableBase
    {
        return new List<SetType>();
    }
}
