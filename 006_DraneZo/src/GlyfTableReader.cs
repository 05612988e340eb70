/*
 * Reads TrueType loca and glyf data through one shared BinaryStreamReader. It either decodes glyph
 * outlines into ScaledPathRenderer point lists, or writes a subset glyf table, matching loca
 * offsets and per-glyph metrics into memory streams. Each public entry point first calls
 * ReadLocaTable, because every later step seeks using glyphOffsets. For subsetting, glyphMap maps
 * old glyph indices to new ones, and composite components missing from it are appended and copied
 * too. Composite expansion recurses through ReadGlyphAt, and activeComposites rejects cycles.
 */
using System.Collections.Generic;
using System.IO;

internal sealed partial class GlyfTableReader
{
    /// <summary>
    /// Shared by all methods, which reposition it before reading; recursive reads save and restore
    /// its position.
    /// </summary>
    private readonly BinaryStreamReader reader;

    /// <summary>
    /// Short loca stores each offset halved, as an unsigned 16-bit value; long loca stores 32-bit
    /// offsets.
    /// </summary>
    private readonly bool isShortLoca;

    /// <summary>
    /// Byte offsets from the start of the glyf table, one per loca entry; glyph i spans from entry
    /// i to entry i + 1.
    /// </summary>
    private int[] glyphOffsets;

    /// <summary>
    /// Start offset of each written glyph within glyphStream, followed by one closing end offset.
    /// </summary>
    private List<int> newGlyphOffsets;

    private MemoryStream offsetStream;

    private MemoryStream glyphStream;

    private MemoryStream metricsStream;

    /// <summary>
    /// Composite glyph indices currently being expanded on the recursion path; meeting one again
    /// means a cycle.
    /// </summary>
    private readonly HashSet<int> activeComposites = new HashSet<int>();

    internal GlyfTableReader(BinaryStreamReader hmtxDecoder, bool locaTableIsShort)
    {
        reader = hmtxDecoder;
        isShortLoca = locaTableIsShort;
    }

    internal MemoryStream GetOffsetStream()
    {
        return offsetStream;
    }

    internal MemoryStream GetGlyphStream()
    {
        return glyphStream;
    }

    internal MemoryStream GetMetricsStream()
    {
        return metricsStream;
    }

    /// <summary>
    /// Order matters: WriteGlyfTable fills newGlyphOffsets from the offsets just read, and
    /// WriteLocaTable serialises that list. The result is the number of glyphs written, one less
    /// than the offset count; for example, three glyphs give four offsets and return 3.
    /// </summary>
    internal int BuildGlyph(VersionHeader locaTable, VersionHeader glyfTable, SlotTable3 newGlyphInd, SortedIntMap glyphMap)
    {
        ReadLocaTable(locaTable);
        WriteGlyfTable(glyfTable, newGlyphInd, glyphMap);
        WriteLocaTable();
        return newGlyphOffsets.Count - 1;
    }

    /// <summary>
    /// Each dictionary key is the glyph's position in the inverted map, which is not necessarily
    /// its new index.
    /// </summary>
    internal IDictionary<int, IShapeDrawer> ReadGlyphsTable(VersionHeader locaTable, VersionHeader glyfTable, SortedIntMap glyphMap, int unitsPerEm)
    {
        ReadLocaTable(locaTable);
        IDictionary<int, IShapeDrawer> dictionary = new Dictionary<int, IShapeDrawer>();
        SortedIntMap newGlyphMap = InvertMap(glyphMap);
        for (int i = 0; i < newGlyphMap.GetCount(); i++)
        {
            ScaledPathRenderer parser = new ScaledPathRenderer(unitsPerEm);
            int glyphInd = (int)newGlyphMap.GetValueAt(i);
            ReadGlyphAt(glyphInd, glyfTable, parser, 0, 0);
            dictionary.Add(i, parser);
        }

        return dictionary;
    }

    internal ScaledPathRenderer ReadGlyph(VersionHeader locaTable, VersionHeader glyfTable, int id, int unitsPerEm)
    {
        ReadLocaTable(locaTable);
        ScaledPathRenderer renderer = new ScaledPathRenderer(unitsPerEm);
        ReadGlyphAt(id, glyfTable, renderer, 0, 0);
        return renderer;
    }

    /// <summary>
    /// Peeks at the contour count to choose a reader, then rewinds two bytes so either reader
    /// parses the header from its start. A negative count marks a composite glyph.
    /// </summary>
    private void ReadGlyphAt(int ind, VersionHeader table, ScaledPathRenderer parser, int xOffset, int yOffset)
    {
        if (ind < 0 || ind >= glyphOffsets.Length)
        {
            throw new InvalidDataException("Glyph index is out of range.");
        }

        reader.GetBaseStream().Position = table.Minor + glyphOffsets[ind];
        short contourCount = reader.ReadInt16();
        reader.GetBaseStream().Position -= 2L;
        if (contourCount < 0)
        {
            // Add fails when this composite is already being expanded higher up, meaning it
            // contains itself directly or indirectly. The finally block removes it again, so one
            // component used twice side by side is not mistaken for a cycle.
            if (!activeComposites.Add(ind))
            {
                throw new InvalidDataException("Composite glyph references itself.");
            }

            try
            {
                ReadCompositeGlyph(parser, table, xOffset, yOffset);
            }
            finally
            {
                activeComposites.Remove(ind);
            }
        }
        else
        {
            ReadSimpleGlyph(parser, xOffset, yOffset);
        }
    }

    /// <summary>
    /// Skips the five 16-bit header fields (contour count and bounding box). Each component is then
    /// drawn at the caller's offset plus its own argument offset, looping while MoreComponents is
    /// set. Offsets accumulate through nesting; for example, a base of 10 plus an argument of -3
    /// passes 7 down.
    /// </summary>
    private void ReadCompositeGlyph(ScaledPathRenderer result, VersionHeader glyfTable, int baseXOffset, int baseYOffset)
    {
        reader.ReadInt16();
        reader.ReadInt16();
        reader.ReadInt16();
        reader.ReadInt16();
        reader.ReadInt16();
        CompositeFlags flags;
        do
        {
            flags = (CompositeFlags)reader.ReadUInt16();
            int glyphIndex = reader.ReadUInt16();
            int xOffset;
            int yOffset;
            if ((flags & CompositeFlags.ArgsAreWords) != 0)
            {
                // Offsets are read signed in both forms, so components may shift left or down.
                xOffset = reader.ReadInt16();
                yOffset = reader.ReadInt16();
            }
            else
            {
                // Byte arguments are sign-extended through sbyte, so 0xFF gives -1.
                xOffset = (sbyte)reader.ReadByte();
                yOffset = (sbyte)reader.ReadByte();
            }

            // Only one transform form is read, checked in this order. Its values are consumed to
            // reach the next component and do not change the offsets passed on.
            if ((flags & CompositeFlags.HasScale) != 0)
            {
                ReadF2Dot14();
            }
            else if ((flags & CompositeFlags.HasXYScale) != 0)
            {
                ReadF2Dot14();
                ReadF2Dot14();
            }
            else if ((flags & CompositeFlags.HasTwoByTwo) != 0)
            {
                ReadF2Dot14();
                ReadF2Dot14();
                ReadF2Dot14();
                ReadF2Dot14();
            }

            // The recursive read seeks elsewhere, so the position after this component's record is
            // restored before the next flags are read.
            long position = reader.GetBaseStream().Position;
            ReadGlyphAt(glyphIndex, glyfTable, result, baseXOffset + xOffset, baseYOffset + yOffset);
            reader.GetBaseStream().Position = position;
        } while ((flags & CompositeFlags.MoreComponents) != 0);
        // Trailing instructions are skipped using their 16-bit length.
        if ((flags & CompositeFlags.HasInstructions) != 0)
        {
            int count = reader.ReadUInt16();
            reader.ReadBytes(count);
        }
    }

    /// <summary>
    /// Parses a simple glyph in this order: header, contour end points, skipped instructions,
    /// run-length flags, x values, y values, and finally points with contour-end markers.
    /// </summary>
    private void ReadSimpleGlyph(ScaledPathRenderer result, int xOffset, int yOffset)
    {
        int[] endPoints = new int[reader.ReadInt16()];
        reader.ReadInt16();
        reader.ReadInt16();
        reader.ReadInt16();
        reader.ReadInt16();
        for (int i = 0; i < endPoints.Length; i++)
        {
            endPoints[i] = reader.ReadUInt16();
        }

        // Each step takes the larger of the running count and the end point, plus one. For
        // ascending end points 3 and 7 this gives 4, then 8, which is the last end point + 1.
        int pointCount = 0;
        for (int j = 0; j < endPoints.Length; j++)
        {
            pointCount = 1 + ((pointCount < endPoints[j]) ? endPoints[j] : pointCount);
        }

        int count = reader.ReadUInt16();
        reader.ReadBytes(count);
        byte[] pointFlags = new byte[pointCount];
        for (int k = 0; k < pointCount; k++)
        {
            // When flag bit 3 is set, the next byte says how many following points reuse this
            // flag. For example, a repeat of 2 at k = 0 fills entries 0 to 2 and k continues from
            // 3. A repeat running past the last point throws.
            byte flag = reader.ReadByte();
            pointFlags[k] = flag;
            if (DataHelpers.ByteToBits(pointFlags[k])[3])
            {
                for (int repeatCount = reader.ReadByte(), r = 0; r < repeatCount; r++)
                {
                    if (k + 1 >= pointCount)
                    {
                        throw new InvalidDataException("Glyph flag repeat count exceeds point count.");
                    }

                    k++;
                    pointFlags[k] = flag;
                }
            }
        }

        // Bit 1 marks a one-byte value whose sign is bit 4 (set means positive). Otherwise, bit 4
        // set leaves the entry at its initial 0, and bit 4 clear reads a signed 16-bit value.
        // Values are stored as read, without summing.
        int[] xCoordinates = new int[pointCount];
        for (int l = 0; l < pointCount; l++)
        {
            bool[] bits = DataHelpers.ByteToBits(pointFlags[l]);
            if (bits[1])
            {
                xCoordinates[l] = reader.ReadByte() * (bits[4] ? 1 : (-1));
            }
            else
            {
                xCoordinates[l] = (bits[4] ? xCoordinates[l] : reader.ReadInt16());
            }
        }

        // y uses the same scheme with bits 2 and 5.
        int[] yCoordinates = new int[pointCount];
        for (int m = 0; m < pointCount; m++)
        {
            bool[] bits = DataHelpers.ByteToBits(pointFlags[m]);
            if (bits[2])
            {
                yCoordinates[m] = reader.ReadByte() * (bits[5] ? 1 : (-1));
            }
            else
            {
                yCoordinates[m] = (bits[5] ? yCoordinates[m] : reader.ReadInt16());
            }
        }

        // contour indexes the next expected end point, so each point equal to endPoints[contour]
        // is flagged as closing a contour. Bit 0 (the TrueType on-curve flag) is passed alongside.
        int contour = 0;
        // The offset is set before any point is added; it is the accumulated composite offset, or
        // 0, 0 for a top-level glyph.
        result.GetPoints().SetOffset(xOffset, yOffset);
        for (int n = 0; n < pointCount; n++)
        {
            bool[] bits = DataHelpers.ByteToBits(pointFlags[n]);
            bool isEndPoint = contour < endPoints.Length && endPoints[contour] == n;
            if (isEndPoint)
            {
                contour++;
            }

            result.GetPoints().AddPoint(xCoordinates[n], yCoordinates[n], bits[0], isEndPoint);
        }
    }

    /// <summary>
    /// The top two bits form the signed integer part and the low 14 bits the fraction over 16383;
    /// for example, 0x4000 gives 1.0 and 0xC000 gives -1.0.
    /// </summary>
    private float ReadF2Dot14()
    {
        short value = reader.ReadInt16();
        int integerPart = value >> 14;
        return (float)integerPart + (float)(value & 0x3FFF) / 16383f;
    }

    /// <summary>
    /// Minor is used as the table offset and Revision as its byte length. A 20-byte short table
    /// yields 10 entries, each doubled, so a stored 16 becomes 32; a 20-byte long table yields 5
    /// entries.
    /// </summary>
    private void ReadLocaTable(VersionHeader locaTable)
    {
        reader.GetBaseStream().Position = locaTable.Minor;
        if (isShortLoca)
        {
            int count = locaTable.Revision / 2;
            glyphOffsets = new int[count];
            for (int i = 0; i < count; i++)
            {
                glyphOffsets[i] = reader.ReadUInt16() * 2;
            }
        }
        else
        {
            int count = locaTable.Revision / 4;
            glyphOffsets = new int[count];
            for (int j = 0; j < count; j++)
            {
                glyphOffsets[j] = reader.ReadInt32();
            }
        }
    }

    /// <summary>
    /// Writes newGlyphOffsets in the source format. Halving is exact because WriteGlyfTable pads
    /// every glyph to an even length.
    /// </summary>
    private void WriteLocaTable()
    {
        offsetStream = new MemoryStream();
        BinaryPrimitiveWriter writer = new BinaryPrimitiveWriter(offsetStream);
        if (isShortLoca)
        {
            for (int i = 0; i < newGlyphOffsets.Count; i++)
            {
                writer.WriteInt16(newGlyphOffsets[i] / 2);
            }

            return;
        }

        for (int j = 0; j < newGlyphOffsets.Count; j++)
        {
            writer.WriteInt32(newGlyphOffsets[j]);
        }
    }

    /// <summary>
    /// Copies glyphs in the inverted map's order into glyphStream, recording each start offset and
    /// writing each glyph's metrics entry. Zero-length glyphs write no bytes but still get an
    /// offset and metrics.
    /// </summary>
    private void WriteGlyfTable(VersionHeader table, SlotTable3 newGlyphInd, SortedIntMap glyphMap)
    {
        SortedIntMap inverseMap = InvertMap(glyphMap);
        newGlyphOffsets = new List<int>();
        glyphStream = new MemoryStream();
        BinaryPrimitiveWriter writer = new BinaryPrimitiveWriter(glyphStream);
        metricsStream = new MemoryStream();
        byte[] buffer;
        object obj;
        BinaryPrimitiveWriter metricsWriter = new BinaryPrimitiveWriter(metricsStream);
        for (int i = 0; i < inverseMap.GetCount(); i++)
        {
            newGlyphOffsets.Add((int)writer.GetStream().Position);
            int glyphIndex = (int)inverseMap.GetValueAt(i);
            // The next loca entry must exist, because a glyph's length is the difference between
            // two consecutive offsets.
            if (glyphIndex < 0 || glyphIndex + 1 >= glyphOffsets.Length)
            {
                throw new InvalidDataException("Glyph index is out of range.");
            }

            reader.GetBaseStream().Position = table.Minor + glyphOffsets[glyphIndex];
            int length = glyphOffsets[glyphIndex + 1] - glyphOffsets[glyphIndex];
            if (length > 0)
            {
                short contourCount = reader.ReadInt16();
                if (contourCount < 0)
                {
                    // The contour count and the 8-byte bounding box are copied unchanged.
                    writer.WriteInt16(contourCount);
                    byte[] header = reader.ReadBytes(8);
                    writer.WriteBytes(header, 0, header.Length);
                    CompositeFlags flags;
                    do
                    {
                        flags = (CompositeFlags)reader.ReadUInt16();
                        writer.WriteInt16((int)flags);
                        int componentIndex = reader.ReadUInt16();
                        obj = glyphMap[componentIndex];
                        int newIndex;
                        if (obj != null)
                        {
                            newIndex = (int)obj;
                        }
                        else
                        {
                            // An unmapped component gets the index after the last key and is added
                            // to both maps. Because the loop rereads GetCount, that component is
                            // copied later; for example, keys 0 to 4 give new index 5.
                            newIndex = inverseMap.GetKeyAt(inverseMap.GetCount() - 1) + 1;
                            glyphMap.Add(componentIndex, newIndex);
                            inverseMap.Add(newIndex, componentIndex);
                        }

                        // The offset and transform bytes are copied verbatim after the rewritten
                        // index, with their size taken from the flags.
                        byte[] arguments = reader.ReadBytes(GetComponentArgsSize(flags));
                        writer.WriteInt16(newIndex);
                        writer.WriteBytes(arguments, 0, arguments.Length);
                    } while ((flags & CompositeFlags.MoreComponents) != 0);
                    if ((flags & CompositeFlags.HasInstructions) != 0)
                    {
                        int instructionLength = reader.ReadUInt16();
                        byte[] instructions = reader.ReadBytes(instructionLength);
                        writer.WriteInt16(instructionLength);
                        writer.WriteBytes(instructions, 0, instructions.Length);
                    }
                }
                else
                {
                    // Rewinds over the contour count already read, so the whole glyph is copied
                    // with its header.
                    reader.GetBaseStream().Position -= 2L;
                    buffer = reader.ReadBytes(length);
                    writer.WriteBytes(buffer, 0, buffer.Length);
                }

                // Pads to an even length so offsets stay divisible by two for short loca.
                if (DataHelpers.IsOdd(writer.GetStream().Position))
                {
                    writer.WriteByte(0);
                }
            }

            newGlyphInd.GetEntry(glyphIndex).WriteTo(metricsWriter);
        }

        // The closing offset marks the end of the last glyph.
        newGlyphOffsets.Add((int)writer.GetStream().Position);
    }

    /// <summary>
    /// Counts the bytes after the glyph index: 2 or 4 for the offsets, plus 2, 4 or 8 for one
    /// transform form. For example, ArgsAreWords with HasXYScale gives 4 + 4 = 8.
    /// </summary>
    private static int GetComponentArgsSize(CompositeFlags flags)
    {
        int size;
        if ((flags & CompositeFlags.ArgsAreWords) != 0)
        {
            size = 4;
        }
        else
        {
            size = 2;
        }

        if ((flags & CompositeFlags.HasScale) != 0)
        {
            size += 2;
        }
        else if ((flags & CompositeFlags.HasXYScale) != 0)
        {
            size += 4;
        }
        else if ((flags & CompositeFlags.HasTwoByTwo) != 0)
        {
            size += 8;
        }

        return size;
    }

    /// <summary>
    /// Builds a new-to-old map by swapping each key and value of glyphMap.
    /// </summary>
    private static SortedIntMap InvertMap(SortedIntMap glyphMap)
    {
        SortedIntMap inverseMap = new SortedIntMap();
        for (int i = 0; i < glyphMap.GetCount(); i++)
        {
            int key = glyphMap.GetKeyAt(i);
            int value = (int)glyphMap.GetValueAt(i);
            inverseMap.Add(value, key);
        }

        return inverseMap;
    }
}
