/*
 * Holds a font's glyph location table as a list of unsigned offsets. LoadFrom reads glyph count
 * plus one entries, using the font header's index format to choose between 16-bit halved values
 * and 32-bit values. Serialize rebuilds the bytes from GetOffsets, which calls Load before
 * returning the list. OffsetsList wraps a List<uint>, and its setter and Add overloads are
 * internal.
 */
using System.Collections.Generic;
using System.IO;

internal class LocaTable : DataBlock7
{
    private LocaTable.OffsetsList offsets;

    public static string GetTableTag()
    {
        return StringDecoder2.GetString(1580594200);
    }

    public virtual LocaTable.OffsetsList GetOffsets()
    {
        Load();
        return offsets;
    }

    internal override void Initialize(BigEndianReader reader)
    {
        base.Initialize(reader);
    }

    internal override void LoadFrom(BigEndianReader reader)
    {
        base.LoadFrom(reader);
        if (!GetOwnsSource())
        {
            reader.Seek(GetLength());
            // One more offset than there are glyphs is read, so glyph i spans offsets[i] to
            // offsets[i+1].
            int glyphCount = GetSource().GetMaximumProfile().GetGlyphCount();
            int format = GetSource().GetFontHeader().GetIndexToLocFormat();
            offsets = new LocaTable.OffsetsList(glyphCount + 1);
            // Format 0 stores half the offset in 16 bits, so a stored 4660 becomes 9320. Any
            // non-zero format is read as 32-bit.
            if (format == 0)
            {
                for (int i = 0; i < glyphCount + 1; i++)
                {
                    offsets.Add(reader.ReadUInt16() * 2u);
                }
                return;
            }
            for (int i = 0; i < glyphCount + 1; i++)
            {
                offsets.Add(reader.ReadUInt32());
            }
            return;
        }
        // When GetOwnsSource is true, nothing is read and the list starts empty.
        offsets = new LocaTable.OffsetsList(1);
    }

    internal override void Serialize(out byte[] data, out uint checksum, out uint length)
    {
        // FinishWrite below assigns the out values in every case, so the output always comes from
        // the offsets rebuilt here.
        if (!GetOwnsSource())
        {
            base.Serialize(out data, out checksum, out length);
        }
        MemoryStream stream = new MemoryStream();
        using (FontWriter3 writer = new FontWriter3(stream, true))
        {
            for (int i = 0; i < GetOffsets().Count; i++)
            {
                switch (GetSource().GetFontHeader().GetIndexToLocFormat())
                {
                    case 0:
                        // The offset is halved back to its stored form. Values above 32767 wrap in
                        // the short cast but keep the same 16 bits. Formats other than 0 and 1
                        // write no entries.
                        writer.WriteInt16((short)(GetOffsets()[i] / 2u));
                        break;
                    case 1:
                        writer.WriteInt32((int)GetOffsets()[i]);
                        break;
                }
            }
            FinishWrite(writer, stream, out data, out checksum, out length);
        }
    }

    public class OffsetsList
    {
        private List<uint> offsetsList;

        internal OffsetsList(int numGlyphs)
        {
            offsetsList = new List<uint>(numGlyphs);
        }

        public int Count
        {
            get
            {
                return offsetsList.Count;
            }
        }

        public uint this[int index]
        {
            get
            {
                return offsetsList[index];
            }
            internal set
            {
                offsetsList[index] = value;
            }
        }

        internal void Add(uint offset)
        {
            offsetsList.Add(offset);
        }

        internal void Add(int offset)
        {
            offsetsList.Add((uint)offset);
        }

        internal List<uint> GetOffsetsList()
        {
            return offsetsList;
        }
    }
}
