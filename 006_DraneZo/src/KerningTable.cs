/*
 * Parses and rebuilds a table made of pairs (an unsigned 16-bit glyph and a signed 16-bit
 * adjustment), followed by an array of signed 16-bit values. The counts come from other tables of
 * the source: the pair count is GetSource().eddx().fkxn(), and the value count is
 * GetSource().edcx().dbwy() minus that. Parsing in LoadFrom happens only when GetOwnsSource() is
 * false. Serialize writes the fields itself only when it is true, and otherwise defers to the base
 * class.
 */
using System.Collections.Generic;
using System.IO;

internal sealed class KerningTable : DataBlock7
{
    private List<KerningTable.KerningPair> pairs;
    private short[] values;

    public static string GetTableName()
    {
        return StringDecoder2.GetString(1580595051);
    }

    public KerningTable.KerningPair[] GetPairs()
    {
        Load();
        // Load runs before each access. GetPairs returns a fresh array each time, while GetValues
        // returns the stored array itself.
        return [.. pairs];
    }

    public short[] GetValues()
    {
        Load();
        return values;
    }

    internal override void __n4deed728285d7e8fddd012cd(BigEndianReader writer)
    {
        base.__n4deed728285d7e8fddd012cd(writer);
    }

    internal override void LoadFrom(BigEndianReader reader)
    {
        base.LoadFrom(reader);
        if (!GetOwnsSource())
        {
            // Skips past the base data, at offset GetLength(), before reading the pairs.
            reader.Seek(GetLength());
            int i, j, k;

            int count = GetSource().eddx().fkxn();
            pairs = [];
            for (j = 0; j < count; j++)
            {
                ushort section = reader.ReadUInt16();
                short offset = reader.ReadInt16();
                pairs.Add(new(section, offset));
            }

            // For example, if dbwy() is 10 and fkxn() is 4, six values follow the four pairs. A
            // negative difference gives an empty array.
            k = GetSource().edcx().dbwy() - GetSource().eddx().fkxn();
            if (k >= 0)
            {
                values = new short[k];
                for (i = 0; i < k; i++)
                {
                    values[i] = reader.ReadInt16();
                }
            }
            else
            {
                values = [];
            }
        }
        else
        {
            // When the source is owned, both fields start out empty instead of being parsed.
            pairs = [];
            values = [];
        }
    }

    internal override void Serialize(out byte[] bytes, out uint length, out uint sum)
    {
        if (GetOwnsSource())
        {
            using MemoryStream stream = new MemoryStream();
            using FontWriter3 writer = new FontWriter3(stream, true);
            // Pairs, then values, in the same order LoadFrom reads them.
            for (int j = 0; j < pairs.Count; j++)
            {
                KerningTable.KerningPair record = pairs[j];
                writer.WriteUInt16(record.GetLeftGlyph());
                writer.WriteInt16(record.GetAdjustment());
            }

            for (int i = 0; i < values.Length; i++)
            {
                writer.WriteInt16(values[i]);
            }

            FinishWrite(writer, stream, out bytes, out length, out sum);
        }
        else
        {
            base.Serialize(out bytes, out length, out sum);
        }
    }

    /// <summary>
    /// Copies from another table. A null argument is ignored, and any other table type throws a
    /// CipherException with Error3005 and this table's name. Pairs are rebuilt one by one and
    /// values are cloned, so this table shares no storage with the source.
    /// </summary>
    internal override void __n13c259144b9684caed529411(DataBlock7 obj)
    {
        if (obj == null)
        {
            return;
        }

        KerningTable record = obj as KerningTable;
        if (record == null)
        {
            throw ExceptionHelper2.ajoh(typeof(CipherException), ErrorInfo5.Create(ErrorCodes.Error3005.GetCode(), ErrorCodes.Error3005.GetMessage(), new object[] { GetTableName() }));
        }

        int len = record.GetPairs().Length;
        pairs = new();
        for (int i = 0; i < len; i++)
        {
            KerningTable.KerningPair left = record.pairs[i];
            pairs.Add(new KerningTable.KerningPair(left.GetLeftGlyph(), left.GetAdjustment()));
        }

        values = (short[])record.values.Clone();
    }

    /// <summary>
    /// An immutable glyph and adjustment pair, read and written as 16-bit fields.
    /// </summary>
    public struct KerningPair
    {
        private ushort leftGlyph;

        private short adjustment;

        internal KerningPair(ushort section, short offset)
        {
            leftGlyph = section;
            adjustment = offset;
        }

        public ushort GetLeftGlyph()
        {
            ushort result = leftGlyph;
            return result;
        }

        public short GetAdjustment()
        {
            short result = adjustment;
            return result;
        }
    }
}
