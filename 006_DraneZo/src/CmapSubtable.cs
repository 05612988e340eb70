using System.Collections.Generic;
using System.IO;

/// <summary>
/// Character to glyph mapping subtable stored as segments.
/// Implements the <see cref="ComponentRecord2" />
/// </summary>
/// <seealso cref="ComponentRecord2" />
internal sealed class CmapSubtable : ComponentRecord2
{
    /// <summary>
    /// The segment count
    /// </summary>
    private ushort segmentCount;
    /// <summary>
    /// The end codes
    /// </summary>
    private ushort[] endCodes;
    /// <summary>
    /// The start codes
    /// </summary>
    private ushort[] startCodes;
    /// <summary>
    /// The id deltas
    /// </summary>
    private ushort[] idDeltas;
    /// <summary>
    /// The glyph index array
    /// </summary>
    private ushort[] glyphIds;
    /// <summary>
    /// The id range offsets
    /// </summary>
    private ushort[] idRangeOffsets;
    /// <summary>
    /// The table entry
    /// </summary>
    private LookupTable4.TableEntry tableEntry;

    /// <summary>
    /// The glyph index map
    /// </summary>
    private System.Collections.Generic.SortedList<uint, uint> glyphMap = new System.Collections.Generic.SortedList<uint, uint>();

    /// <summary>
    /// Initializes a new instance of the <see cref="CmapSubtable" /> class.
    /// </summary>
    /// <param name="fontParser">The font parser.</param>
    internal CmapSubtable(LookupTable4 fontParser)
        : base(3, 1, fontParser)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="CmapSubtable" /> class.
    /// </summary>
    /// <param name="platformId">The platform id.</param>
    /// <param name="platformEncodingId">The platform encoding id.</param>
    /// <param name="fontParserVar">The font parser var.</param>
    internal CmapSubtable(ushort platformId, ushort platformEncodingId, LookupTable4 fontParserVar)
        : base(platformId, platformEncodingId, fontParserVar)
    {
    }

    /// <summary>
    /// Reads the internal.
    /// </summary>
    /// <param name="reader">The reader.</param>
    internal override void __n4deed728285d7e8fddd012cd(BigEndianReader reader)
    {
        ushort sz = reader.ReadUInt16();
        reader.ReadUInt16();
        // The stored field is twice the segment count, so it is halved here. The four reads around
        // it skip fields this class does not use.
        this.segmentCount = (ushort)(reader.ReadUInt16() / 2);
        reader.ReadUInt16();
        reader.ReadUInt16();
        reader.ReadUInt16();
        this.endCodes = new ushort[this.segmentCount];
        for (int i = 0; i < this.endCodes.Length; i++)
        {
            this.endCodes[i] = reader.ReadUInt16();
        }

        // This skips the 16-bit pad that sits between the end codes and the start codes.
        reader.ReadUInt16();
        this.startCodes = new ushort[this.segmentCount];
        this.idDeltas = new ushort[this.segmentCount];
        this.idRangeOffsets = new ushort[this.segmentCount];

        for (int i = 0; i < this.startCodes.Length; i++)
        {
            this.startCodes[i] = reader.ReadUInt16();
        }

        for (int i = 0; i < this.idDeltas.Length; i++)
        {
            this.idDeltas[i] = reader.ReadUInt16();
        }

        for (int i = 0; i < this.idRangeOffsets.Length; i++)
        {
            this.idRangeOffsets[i] = reader.ReadUInt16();
        }

        // What is left of the table after the fixed header and the four segment arrays is the
        // glyph id array. For example, sz 100 with 4 segments gives (100 - 48) / 2 = 26. It is
        // clamped at zero for short tables.
        int count = (sz - ((8 * this.segmentCount) + 16)) / 2;
        if (count < 0)
        {
            count = 0;
        }

        this.glyphIds = new ushort[count];

        for (int i = 0; i < count; i++)
        {
            this.glyphIds[i] = reader.ReadUInt16();
        }

        base.__n4deed728285d7e8fddd012cd(reader);
    }

    /// <summary>
    /// Adds a mapping.
    /// </summary>
    /// <param name="unicode">The unicode.</param>
    /// <param name="glyph">The glyph.</param>
    internal override void OnRange(uint unicode, uint glyph)
    {
        if (!this.glyphMap.ContainsKey(unicode))
        {
            this.glyphMap.Add(unicode, glyph);
        }
    }

    /// <summary>
    /// Removes a mapping.
    /// </summary>
    /// <param name="unicode">The unicode.</param>
    internal override void OnSize(uint unicode)
    {
        // The key is removed as given, including codes above 65535.
        bool result = this.glyphMap.Remove(unicode);
    }

    /// <summary>
    /// Builds the table body.
    /// </summary>
    /// <param name="content">The content.</param>
    /// <param name="length">The length.</param>
    internal override void GetBytes(out byte[] content, out uint length)
    {
        bool overflow = false;
        if (this.glyphMap.Count > 0)
        {
            overflow = this.glyphMap.Keys[this.glyphMap.Count - 1] > 65535;
        }

        // Large maps, or maps with codes above 16 bits, go to the range table, but only when a
        // table entry exists to take the replacement. Without one, the segment format below is
        // written anyway.
        if ((this.glyphMap.Count) > 6551 || overflow)
        {
            if (this.tableEntry != null)
            {
                RangeCodeMap splitTable = new RangeCodeMap(this);
                splitTable.GetBytes(out content, out length);
                this.tableEntry.SetSubtable(splitTable);
                return;
            }
        }

        MemoryStream stream = new MemoryStream();
        using (FontWriter3 writer = new FontWriter3(stream, true))
        {
            writer.WriteUInt16(4);

            // Will be determined.
            writer.WriteUInt16(0);
            writer.WriteUInt16(0);

            // This adds the 65535 terminator segment to the map. It is not added again if it is
            // already there.
            this.OnRange(65535, 0);
            int count = this.glyphMap.Count;
            writer.WriteUInt16((ushort)(count * 2));
            // This is twice the largest power of two not above the count. For example, a count of
            // 10 gives 16, a selector of 3, and a range shift of 20 - 16 = 4.
            ushort powerOfTwo =
                (ushort)(2 * System.Math.Pow(2, System.Math.Floor(System.Math.Log(count, 2))));
            {
                ushort selector = (ushort)System.Math.Log((powerOfTwo / 2), 2);
                writer.WriteUInt16(powerOfTwo);
                writer.WriteUInt16(selector);
                writer.WriteUInt16((ushort)((2 * count) - powerOfTwo));
            }

            // Write end codes
            foreach (uint key in this.glyphMap.Keys)
            {
                // Each character is written as its own segment, so the start code and the end code
                // are the same.
                ushort unicode = (ushort)key;
                writer.WriteUInt16(unicode);
            }

            // Reserved 16 bit pad
            writer.WriteUInt16(0);

            // Write start code
            foreach (uint key in this.glyphMap.Keys)
            {
                ushort unicode = (ushort)key;
                writer.WriteUInt16(unicode);
            }

            // Write id delta
            foreach (uint key in this.glyphMap.Keys)
            {
                // All deltas are zero, since every segment maps through the glyph id array
                // instead.
                writer.WriteUInt16(0);
            }

            // Write id range offset
            int count1 = 0;
            foreach (uint key in this.glyphMap.Keys)
            {
                // This always comes out to count * 2 bytes, and that value points each segment at
                // its own slot in the glyph id array, because the pointer advances one slot per
                // segment along with the target.
                int rangeOffset = (count - count1 + count1) * 2;
                writer.WriteUInt16((ushort)rangeOffset);
                count1++;
            }

            foreach (uint key in this.glyphMap.Keys)
            {
                ushort unicode = (ushort)key;
                ushort index = (ushort)this.glyphMap[key];
                writer.WriteUInt16(index);
            }

            // The length is truncated to 16 bits, so a body over 65535 bytes records a wrong
            // length.
            length = (ushort)stream.Position;

            // Seek to the length location.
            writer.SetPosition(2);
            // The second field is back-patched once the full size is known.
            writer.WriteUInt16((ushort)length);
        }

        stream.Close();
        content = stream.ToArray();
    }

    /// <summary>
    /// Translates a character to a glyph index.
    /// </summary>
    /// <param name="character">The character.</param>
    /// <returns>System.UInt32.</returns>
    public override uint Translate(uint character)
    {
        // After Reset the map is the only source; until then the parsed segments are searched
        // directly.
        if (this.GetOwner().GetOwnsSource())
        {
            if (this.glyphMap.ContainsKey(character))
            {
                return (ushort)this.glyphMap[character];
            }
        }
        else
        {
            for (int i = 0; i < this.segmentCount; i++)
            {
                if (character <= this.endCodes[i] && this.startCodes[i] <= character)
                {
                    if (this.idRangeOffsets[i] > 0)
                    {
                        // The offset is counted from this segment's slot in the range offset
                        // array, so it is rebased onto the glyph id array by subtracting the
                        // segments left. A result out of range falls through to glyph 0.
                        int position = (int)((this.idRangeOffsets[i] / 2) + (character - this.startCodes[i]) - (this.segmentCount - i));
                        if (position >= 0 && position < this.glyphIds.Length)
                        {
                            return this.glyphIds[position] == 0 ? 0u : (uint)((this.glyphIds[position] + this.idDeltas[i]) % 65536);
                        }
                    }
                    else
                    {
                        // The delta is added modulo 65536, so it wraps around. For example, a
                        // delta of 65535 with character 5 gives 4.
                        ushort indexValue = (ushort)((this.idDeltas[i] +
                                                      character) %
                                                     65536);
                        return indexValue;
                    }
                }
                else if (character <= this.endCodes[i])
                {
                    break;
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// Gets the mapped characters.
    /// </summary>
    /// <returns>The characters.</returns>
    public override List<uint> GetOffsets()
    {
        List<uint> characters = new List<uint>();
        if (this.GetOwner().GetOwnsSource())
        {
            foreach (uint character in this.glyphMap.Keys)
            {
                uint value = character;
                characters.Add(value);
            }

            // This drops the 65535 terminator so that it is never reported as a real character.
            if (characters.Count != 0 && characters[characters.Count - 1] == 65535)
            {
                characters.RemoveAt(characters.Count - 1);
            }
        }
        else
        {
            // The last segment is skipped, since it is expected to be the terminator.
            for (int j = 0; j < this.segmentCount - 1; j++)
            {
                if (this.startCodes[j] == 65535 && this.endCodes[j] == 65535)
                {
                    break;
                }

                for (int i = this.startCodes[j]; i <= this.endCodes[j]; i++)
                {
                    characters.Add((ushort)i);
                }
            }
        }

        return characters;
    }

    /// <summary>
    /// Fills the glyph map from the segments.
    /// </summary>
    internal override void Reset()
    {
        int index = 0;
        for (int i = 0; i < this.segmentCount - 1; i++)
        {
            // If an end code is 65535, c wraps to 0 and this loop never ends; the loop above stops
            // before the last segment.
            for (ushort c = this.startCodes[i]; c <= this.endCodes[i]; ++c)
            {
                char ch = (char)c;
                if (this.idRangeOffsets[i] > 0)
                {
                    index = (this.idRangeOffsets[i] / 2) + (ch - this.startCodes[i]) - (this.segmentCount - i);
                    if (index >= 0 && index < this.glyphIds.Length)
                    {
                        index = this.glyphIds[index] == 0 ? 0 : (this.glyphIds[index] + this.idDeltas[i]) % 65536;
                    }
                    else
                    {
                        index = 0;
                    }
                }
                else
                {
                    index = (this.idDeltas[i] + ch) % 65536;
                }

                // OnRange keeps the first mapping seen, so a duplicate code never overrides an
                // earlier one.
                this.OnRange(ch, (ushort)index);
            }
        }

        // This switches Translate and GetOffsets to use the map from now on.
        this.GetOwner().SetOwnsSource(true);
    }

    /// <summary>
    /// Gets the glyph map.
    /// </summary>
    /// <returns>System.Collections.Generic.SortedList&lt;System.UInt32, System.UInt32&gt;.</returns>
    internal System.Collections.Generic.SortedList<uint, uint> GetGlyphMap()
    {
        return this.glyphMap;
    }

    /// <summary>
    /// Sets the table entry.
    /// </summary>
    /// <param name="manip">The entry.</param>
    internal override void Apply(LookupTable4.TableEntry manip)
    {
        this.tableEntry = manip;
    }
}
