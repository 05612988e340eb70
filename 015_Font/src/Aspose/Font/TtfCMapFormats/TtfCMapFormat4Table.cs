/*
 * Reads, looks up and writes a cmap format 4 subtable, which maps 16-bit character codes to glyph
 * indices through segments. ReadData fills four parallel segment arrays (endCodes, startCodes,
 * idDeltas, idRangeOffsets) and a glyph index array. For a font that the parent cmap reports as
 * non-symbol, GetGlyphIndex and GetAllCodes use the sorted code-to-glyph list; otherwise they scan
 * the segments. MapAllCodes expands the segments into that list, and AddCodeMapping and RemoveCode
 * edit it. Serialize writes the list back as one single-code segment per entry, or hands the work
 * to a format 12 table when the codes do not fit and SetOwner has supplied an owner entry.
 */
namespace Aspose.Font.TtfCMapFormats
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    using Aspose.Font.Ttf;
    using Aspose.Font.TtfTables;

    /// <summary>
    /// Contains mapping information between 16 - bit Unicode values and glyph indices.
    /// It is suitable for mapping glyph indices sparsely distributed within the codepoint space.
    /// </summary>
    public class TtfCMapFormat4Table : TtfCMapFormatBaseTable
    {
        /// <summary>
        /// Segment count.
        /// </summary>
        private ushort segCount;

        /// <summary>
        /// EndCode array.
        /// </summary>
        private ushort[] endCodes;

        /// <summary>
        /// StartCode array.
        /// </summary>
        private ushort[] startCodes;

        /// <summary>
        /// IdDelta array.
        /// </summary>        
        private ushort[] idDeltas;

        /// <summary>
        /// IdRangeOffset array.
        /// </summary>
        private ushort[] idRangeOffsets;

        /// <summary>
        /// Glyph index array.
        /// </summary>
        private ushort[] glyphIndexArray;

        /// <summary>
        /// char -> glyph mapping dictionary used for CMap generation.
        /// </summary>
        private SortedList<uint, uint> charCodeToGlyphIndexMap =
            new SortedList<uint, uint>();

        /// <summary>
        /// Owner entry set by SetOwner; Serialize uses it to put a format 12 table in this
        /// subtable's place.
        /// </summary>
        private TtfCMapTable.SubtableEntry cmapLookupTable;

        /// <summary>
        /// Uses platform 3 with encoding 1, which the cmap specification defines as Windows Unicode
        /// BMP.
        /// </summary>
        internal TtfCMapFormat4Table(TtfCMapTable cMapTable) : base(3, 1, cMapTable)
        {
        }

        internal TtfCMapFormat4Table(ushort platformID, ushort platformSpecificID, TtfCMapTable cMapTable)
            : base(platformID, platformSpecificID, cMapTable)
        {
        }

        /// <summary>
        /// Reads the subtable body field by field in file order, starting at the length word, so
        /// the reader must already be positioned just past the format word.
        /// </summary>
        internal override void ReadData(BinaryFontReader ttfReader)
        {
            int i, j, k, f, g;
            // Byte length of the whole subtable; it is kept only to work out the size of the glyph
            // index array at the end of the subtable.
            ushort length = ttfReader.ReadUInt16();
            // language
            ttfReader.ReadUInt16();
            // divided by 2 we just get count of ranges
            this.segCount = (ushort)(ttfReader.ReadUInt16() / 2);
            // searchRange
            ttfReader.ReadUInt16();
            // entrySelector
            ttfReader.ReadUInt16();
            // rangeShift
            ttfReader.ReadUInt16();
            // The four segment arrays are parallel: index i in each one describes the same
            // segment, and endCodes is followed by a reserved pad word before startCodes.
            this.endCodes = new ushort[this.segCount];
            for (i = 0; i < this.endCodes.Length; i++)
            {
                this.endCodes[i] = ttfReader.ReadUInt16();
            }

            // reservedPad
            ttfReader.ReadUInt16();
            this.startCodes = new ushort[this.segCount];
            this.idDeltas = new ushort[this.segCount];
            this.idRangeOffsets = new ushort[this.segCount];
            for (j = 0; j < this.startCodes.Length; j++)
            {
                this.startCodes[j] = ttfReader.ReadUInt16();
            }

            for (k = 0; k < this.idDeltas.Length; k++)
            {
                this.idDeltas[k] = ttfReader.ReadUInt16();
            }

            for (f = 0; f < this.idRangeOffsets.Length; f++)
            {
                this.idRangeOffsets[f] = ttfReader.ReadUInt16();
            }

            // Whatever the length has left after the 16 header bytes (seven header words plus the
            // pad) and the four segment arrays (8 bytes per segment) is glyph index data. For
            // example, length 56 and segCount 4 give (56 - 48) / 2 = 4 entries; Math.Max keeps the
            // array size at zero or more if the length is too short.
            int count = Math.Max(0, (length - (16 + (this.segCount * 8))) / 2);
            this.glyphIndexArray = new ushort[count];
            for (g = 0; g < count; g++)
            {
                this.glyphIndexArray[g] = ttfReader.ReadUInt16();
            }

            base.ReadData(ttfReader);
        }

        /// <summary>
        /// Adds charCode => glyphIndex
        /// mapping.
        /// </summary>
        /// <param name="charCode">character code.</param>
        /// <param name="glyphIndex">glyph index.</param>
        internal override void AddCodeMapping(uint charCode, uint glyphIndex)
        {
            // An existing key is never replaced, so the first glyph index given for a code wins
            // and later duplicates are ignored.
            if (!this.charCodeToGlyphIndexMap.ContainsKey(charCode))
            {
                this.charCodeToGlyphIndexMap.Add(charCode, glyphIndex);
            }
        }

        /// <summary>
        /// Removes charCode from mapping.
        /// </summary>
        /// <param name="charCode">character code.</param>
        internal override void RemoveCode(uint charCode)
        {
            // Removing a code that is not in the list changes nothing.
            this.charCodeToGlyphIndexMap.Remove(charCode);
        }

        /// <summary>
        /// Writes the list as a format 4 table in big-endian order and returns the bytes and their
        /// count. Each code becomes its own segment, so the table grows by ten bytes per code.
        /// </summary>
        internal override void Serialize(out byte[] data, out uint length)
        {
            bool last_overflow = false;
            if (this.charCodeToGlyphIndexMap.Count > 0)
            {
                // SortedList keeps its keys in ascending order, so the last key is the largest;
                // any code above 0xFFFF cannot be stored in format 4.
                last_overflow = this.charCodeToGlyphIndexMap.Keys[this.charCodeToGlyphIndexMap.Count - 1] > 0xFFFF;
            }
            
            // Do not write format 4 table if we have to many symbols.
            int count = this.charCodeToGlyphIndexMap.Count;
            // 0xFFE7 / 10 uses integer division and gives 6551, so more than 6551 codes, or any
            // code needing more than 16 bits, sends the data to format 12.
            if ((count > 0xFFE7 / 10) || last_overflow)
            {
                if (this.cmapLookupTable != null)
                {
                    // The replacement table is built from this table and serialized into the
                    // output parameters, then installed in the owner entry, and the method returns
                    // without writing any format 4 data.
                    TtfCMapFormat12Table newTable = new TtfCMapFormat12Table(this);
                    newTable.Serialize(out data, out length);
                    this.cmapLookupTable.SetTable(newTable);
                    return;
                }
            }

            MemoryStream stream = new MemoryStream();
            using (BigEndianWriter writer = new BigEndianWriter((Stream)stream, true))
            {
                // Format 4, a length placeholder of 0 that is patched at the end, and language 0.
                writer.WriteUInt16(4);
                writer.WriteUInt16(0);
                writer.WriteUInt16(0);

                // Adds the 0xFFFF-to-glyph-0 entry that ends the segment list; it stays in the map
                // afterwards, which is why GetAllCodes drops a trailing 0xFFFF.
                this.AddCodeMapping(0xFFFF, 0);

                // segcount, including the mapping for 0xFFFF.
                int segcount = this.charCodeToGlyphIndexMap.Count;
                writer.WriteUInt16((ushort)(segcount * 2));
                // For example, segcount 5 gives searchRange 2 * 2^2 = 8, entrySelector log2(4) = 2
                // and rangeShift 10 - 8 = 2.
                ushort searchRange = (ushort)(2 * Math.Pow(2, Math.Floor(Math.Log(segcount, 2))));
                ushort entrySelector = (ushort)Math.Log(searchRange / 2.0f, 2);
                ushort rangeShift = (ushort)((2 * segcount) - searchRange);
                writer.WriteUInt16(searchRange);
                writer.WriteUInt16(entrySelector);
                writer.WriteUInt16(rangeShift);

                // write endcodes
                foreach (uint key in this.charCodeToGlyphIndexMap.Keys)
                {
                    // Writing each code as both its end code and its start code gives every code a
                    // segment of its own.
                    ushort ch = (ushort)key;
                    writer.WriteUInt16(ch);
                }

                // reserved pad
                writer.WriteUInt16(0);

                // write startcodes
                foreach (uint key in this.charCodeToGlyphIndexMap.Keys)
                {
                    ushort ch = (ushort)key;
                    writer.WriteUInt16(ch);
                }

                // write zero idDeltas
                foreach (uint key in this.charCodeToGlyphIndexMap.Keys)
                {
                    // With zero deltas a reader takes the glyph index from the glyph index array
                    // unchanged.
                    writer.WriteUInt16(0);
                }

                int j = 0;

                // write idRangeOffsets pointing into the glyph index array
                foreach (uint key in this.charCodeToGlyphIndexMap.Keys)
                {
                    // The offset counts from idRangeOffsets[j] to glyphIndexArray[j]: segcount - j
                    // words to reach the array, plus j words into it, so every value is 2 *
                    // segcount bytes. GetGlyphIndex then computes segcount + 0 - (segcount - j) =
                    // j.
                    int o = ((segcount - j + j) * 2);
                    writer.WriteUInt16((ushort)o);
                    j++;
                }

                // write glyph index array
                foreach (uint key in this.charCodeToGlyphIndexMap.Keys)
                {
                    // Glyph indices are written in the same key order as the segments, so entry j
                    // belongs to segment j.
                    ushort ch = (ushort)key;
                    ushort gid = (ushort)this.charCodeToGlyphIndexMap[ch];
                    writer.WriteUInt16(gid);
                }

                // fill output parameters.
                length = (ushort)stream.Position;

                // write new value of length.
                writer.SetPosition(2);
                writer.WriteUInt16((ushort)length);
            }

            stream.Close();

            // MemoryStream.ToArray still returns the written bytes after the stream is closed.
            data = stream.ToArray();
        }

        /// <summary>
        /// Gets glyph index by charcode.
        /// </summary>
        /// <param name="charCode">Character code.</param>
        /// <returns>Glyph index.</returns>
        public override uint GetGlyphIndex(uint charCode)
        {
            // A non-symbol font is looked up in the code-to-glyph list; any other font is looked
            // up in the parsed segment arrays.
            if (this.GetCMapTable().IsNonSymbolFont())
            {
                if (this.charCodeToGlyphIndexMap.ContainsKey(charCode))
                {
                    // The stored value is cut to its low 16 bits.
                    return (ushort)this.charCodeToGlyphIndexMap[charCode];
                }
            }
            else
            {
                // Linear scan over segments, which the format keeps in ascending endCode order.
                for (int i = 0; i < this.segCount; i++)
                {
                    if ((charCode <= this.endCodes[i]) && (this.startCodes[i] <= charCode))
                    {
                        if (this.idRangeOffsets[i] > 0)
                        {
                            // Turns the byte offset, counted from idRangeOffsets[i], into an index
                            // into glyphIndexArray. Half the offset gives words, the code's
                            // distance from startCode moves within the segment, and segCount - i
                            // removes the words between that entry and the end of the offset
                            // array. A result outside the array falls through to return 0.
                            int index = (int)((this.idRangeOffsets[i] / 2) + (charCode - this.startCodes[i]) - (this.segCount - i));
                            if (index >= 0 && index < this.glyphIndexArray.Length)
                            {
                                uint glyph = this.glyphIndexArray[index];
                                // Glyph 0 means no glyph and is returned unchanged; any other
                                // entry gets the segment delta added, modulo 65536.
                                return glyph == 0 ? 0 : (uint)((glyph + this.idDeltas[i]) & 0xffff);
                            }
                        }
                        else
                        {
                            // The delta is added to the code modulo 65536: for example, delta
                            // 0xFFE3 and code 65 give 65572 & 0xFFFF = 36.
                            return (uint)((this.idDeltas[i] + charCode) & 0xffff);
                        }
                    }
                    else if (charCode <= this.endCodes[i])
                    {
                        // The code is below this segment's end but before its start, so it lies in
                        // a gap, and no later segment, which ends higher, can hold it.
                        break;
                    }
                }
            }

            // Zero, the missing-glyph index, is returned for codes not found.
            return 0;
        }

        /// <summary>
        /// Returns all character codes in CMAP subtable.
        /// </summary>
        /// <returns>
        /// System.Collection.Generic.IEnumerable(UInt32).
        /// </returns>
        public override List<uint> GetAllCodes()
        {
            List<uint> allCodes = new List<uint>();
            // Non-symbol fonts report the list keys; other fonts report every code covered by the
            // segments.
            if (this.GetCMapTable().IsNonSymbolFont())
            {
                foreach (uint code in this.charCodeToGlyphIndexMap.Keys)
                {
                    ushort charCode = (ushort)code;
                    allCodes.Add(charCode);
                }

                // Drops the 0xFFFF terminator that Serialize adds to the list.
                if ((allCodes.Count != 0) && (allCodes[allCodes.Count - 1] == 0xFFFF))
                {
                    allCodes.RemoveAt(allCodes.Count - 1);
                }
            }
            else
            {
                // The last segment is skipped; in format 4 it is the terminating segment.
                for (int i = 0; i < this.segCount - 1; i++)
                {
                    for (ushort j = this.startCodes[i]; j <= this.endCodes[i]; j++)
                    {
                        allCodes.Add(j);
                    }
                }
            }

            return allCodes;
        }

        /// <summary>
        /// Expands every segment except the last into the code-to-glyph list, using the same index
        /// arithmetic as GetGlyphIndex, then marks the parent cmap's mapping as built.
        /// </summary>
        internal override void MapAllCodes()
        {
            char ch;
            int index = 0;
            for (int i = 0; i < this.segCount - 1; i++)
            {
                for (ushort j = this.startCodes[i]; j <= this.endCodes[i]; j++)
                {
                    ch = (char)j;
                    if (this.idRangeOffsets[i] > 0)
                    {
                        // Same offset-to-index conversion as in GetGlyphIndex; index is reused
                        // first as an array position and then as the glyph index.
                        index = (int)((this.idRangeOffsets[i] / 2) + (ch - this.startCodes[i]) - (this.segCount - i));
                        if (index >= 0 && index < this.glyphIndexArray.Length)
                        {
                            index = this.glyphIndexArray[index];
                            if (index != 0)
                            {
                                // For non-negative values, % 0x10000 gives the same result as the
                                // & 0xffff mask used in GetGlyphIndex.
                                index = (index + this.idDeltas[i]) % 0x10000;
                            }
                        }
                        else
                        {
                            // An offset that points outside the glyph index array maps the code to
                            // glyph 0.
                            index = 0;
                        }
                    }
                    else
                    {
                        index = (this.idDeltas[i] + ch) % 0x10000;
                    }

                    // AddCodeMapping keeps any mapping already present for the code.
                    this.AddCodeMapping(ch, (ushort)index);
                }
            }

            // Recorded on the parent cmap after every segment has been added.
            this.GetCMapTable().SetCharcodeToGlyphIndexMappingBuilt(true);
        }

        /// <summary>
        /// Returns the table's own list, not a copy, so changes made by the caller change this
        /// table.
        /// </summary>
        internal SortedList<uint, uint> GetGlyphMap()
        {
            return this.charCodeToGlyphIndexMap;
        }

        /// <summary>
        /// Stores the entry that Serialize needs in order to swap in a format 12 table.
        /// </summary>
        internal override void SetOwner(TtfCMapTable.SubtableEntry table)
        {
            this.cmapLookupTable = table;
        }
    }
}
