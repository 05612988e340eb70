/*
 * Reads and writes the glyph-offset table of a TrueType font. When IsInitialized is false,
 * ReadFrom seeks to the table and reads one offset more than the location table's entry count. It
 * reads 16-bit halved values in the short format or 32-bit values otherwise, as the head table's
 * index-to-loc format decides. When IsInitialized is true, WriteTo encodes the list again in that
 * format and passes the bytes to WriteTables; otherwise it leaves the job to the base writer.
 * GetOffsets calls Initialize before returning the list.
 */
using System.Collections.Generic;
using System.IO;

internal class OffsetTable : TrueTypeFontImpl
{
    /// <summary>
    /// Holds byte offsets; values read in the short format are already doubled.
    /// </summary>
    private OffsetsList offsets;

    /// <summary>
    /// Gets the tag used in the PDF file.
    /// </summary>
    public static string GetTableTag() { return StringTable.Get(391400961); }

    /// <summary>
    /// Gets the list of font glyphs offsets.
    /// </summary>
    public virtual OffsetsList GetOffsets() { Initialize(); return offsets; }

    #region TrueType implementation

    internal override void Parse(FontReader reader)
    {
        base.Parse(reader);
    }

    internal override void ReadFrom(FontReader reader)
    {
        bool isInitialized;
        base.ReadFrom(reader);

        isInitialized = IsInitialized();

        if (!isInitialized)
        {
            reader.Seek(GetTableOffset());
            int entriesCount = GetTables().GetLocationTable().GetTableEntriesCount();
            int indexToLocFormat = GetTables().GetHeadTable().GetIndexToLocFormat();
            // The extra entry marks where the last glyph ends, so glyph i spans offsets[i] to
            // offsets[i+1].
            offsets = new OffsetsList(entriesCount + 1);

            if (indexToLocFormat == 0) // short
            {
                for (int i = 0; i < entriesCount + 1; i++)
                {
                    // Short entries store half the offset, so a stored 16 becomes byte offset 32.
                    offsets.Add(reader.ReadUShort() * 2u);
                }
            }
            else
            {
                for (int i = 0; i < entriesCount + 1; i++)
                {
                    offsets.Add(reader.ReadUInt());
                }
            }
        }
        else
        {
            // In this case nothing is read, and the list starts empty with room for one entry.
            offsets = new OffsetsList(1);
        }

    }

    internal override void WriteTo(out byte[] glyfTableBytes, out uint offset, out uint originalOffset)
    {
        if (!IsInitialized())
        {
            base.WriteTo(out glyfTableBytes, out offset, out originalOffset);
            return;
        }

        using (var glyphOffsetsStream = new MemoryStream())
        using (var writer = new FontWriter(glyphOffsetsStream, true))
        {
            // Write offsets corresponding with the font's old glyph ids.

            for (int i = 0; i < GetOffsets().Count; i++)
            {             

                //Write in different format

                switch (GetTables().GetHeadTable().GetIndexToLocFormat())
                {
                    case 0: // short
                        // The offset is halved back for the short form, so 32 is written as 16. A
                        // 16-bit entry can only express offsets up to 131070.
                        writer.WriteShort((short)(GetOffsets()[i] / 2));
                        continue;

                    case 1: // int
                        writer.WriteInt((int)GetOffsets()[i]);
                        continue;

                    // A format value other than 0 or 1 writes nothing for that entry.
                    default:
                        continue;
                }

            }

            // The encoded offsets are in glyphOffsetsStream when WriteTables runs. The stream and
            // the writer are disposed when the using blocks end.
            WriteTables(writer, glyphOffsetsStream, out glyfTableBytes, out offset, out originalOffset);
        }
    }

    /// <summary>
    /// Thin wrapper over a List&lt;uint&gt;. The int overload of Add reinterprets negative values,
    /// so -1 is stored as 4294967295.
    /// </summary>
    public class OffsetsList
    {
        private List<uint> offsetsList;

        internal OffsetsList(int numGlyphs)
        {
            offsetsList = new List<uint>(numGlyphs);
        }

        public int Count
        {
            get { return offsetsList.Count; }
        }

        public uint this[int index]
        {
            get { return offsetsList[index]; }
            internal set { offsetsList[index] = value; }
        }

        internal void Add(uint offset)
        {
            offsetsList.Add(offset);
        }

        internal void Add(int offset)
        {
            offsetsList.Add((uint)offset);
        }

        /// <summary>
        /// Returns the backing list itself, so changes made through it show in this object.
        /// </summary>
        internal List<uint> GetOffsetsList()
        {
            return offsetsList; 
        }
    }
    #endregion
}
