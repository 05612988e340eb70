/*
 * Reads TrueType glyph outlines from a big-endian font stream and either extracts point data for
 * chosen glyphs or writes a subset font's glyf, loca and hmtx tables. Both paths first load the
 * old loca offsets, which later steps index by old glyph number. Subsetting walks glyphs in
 * new-index order and copies simple outlines verbatim. It rewrites component indexes inside
 * composite outlines and appends any component glyph not yet mapped, so the same loop emits it
 * later. The caller reads NewGlyf, NewLoca, NewHmtx and NumberOfHMetrics after SubsetGlyphData
 * returns.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.CompilerServices;

namespace Aspose.Cells.Internal.Rendering.TrueType
{
    internal class GlyphDataFiler
    {
        private BigEndianBinaryReader mReader;

        private bool mUseOriginIndex;
        private bool mIsLocaShort;
        private HorizontalMetrics mHorizontalMetrics;

        /// <summary>
        /// Maps each new glyph index to the old one it came from; rebuilt by WriteNewGlyphData and
        /// grown there as composite components are added.
        /// </summary>
        private SortedIntegerList newToOldGlyphIndexes;

        internal GlyphDataFiler(BigEndianBinaryReader reader, bool isLocaShort, bool useOriginIndex, HorizontalMetrics horizontalMetrics)
        {
            this.mReader = reader;
            this.mIsLocaShort = isLocaShort;
            this.mUseOriginIndex = useOriginIndex;
            this.mHorizontalMetrics = horizontalMetrics;
        }

        /// <summary>
        /// Byte offsets of each old glyph relative to the start of the old glyf table, with one
        /// more entry than glyphs; glyph i spans entries i to i+1.
        /// </summary>
        private int[] mOldLocations;
        /// <summary>
        /// New glyph offsets as ints, filled by WriteNewGlyphData and serialized by
        /// WriteNewLocations.
        /// </summary>
        private ArrayList mNewLocations;

        private MemoryStream mNewLoca;
        internal MemoryStream NewLoca
        {
            get { return mNewLoca; }
        }

        private MemoryStream mNewGlyf;
        internal MemoryStream NewGlyf
        {
            get { return mNewGlyf; }
        }

        private MemoryStream mNewHmtx;
        internal MemoryStream NewHmtx
        {
            get { return mNewHmtx; }
        }

        /// <summary>
        /// Counts full advance-width and bearing records written to NewHmtx; trailing bearing-only
        /// entries written when keeping original indexes are not counted.
        /// </summary>
        private ushort mNumberOfHMetrics = 0;

        internal ushort NumberOfHMetrics
        {
            get { return mNumberOfHMetrics; }
        }

        /// <summary>
        ///  返回注意是 numGlyphs。
        /// </summary>
        internal int SubsetGlyphData(TableDirEntry oldLoca, TableDirEntry oldGlyf, SortedIntegerList usedGlyphs)
        {
            // Order matters: copying glyphs indexes mOldLocations, and writing loca needs the list
            // built while copying. Subtracting one drops the closing end offset from the entry
            // count.
            ReadOldLocations(oldLoca);
            WriteNewGlyphData(oldGlyf, usedGlyphs);
            WriteNewLocations();
            return mNewLocations.Count - 1;
        }

        internal Hashtable GetGlyphData(TableDirEntry oldLoca, TableDirEntry oldGlyf, SortedIntegerList usedGlyphs, int EMHaight)
        {
            ReadOldLocations(oldLoca);
            Hashtable results = new Hashtable();
            
            // usedGlyphs maps old to new indexes; after swapping, entries are ordered by new index
            // and carry the old index as value. The result table is keyed by position in that
            // order, not by the new index itself.
            SortedIntegerList listdddd = SwitchKeyValue(usedGlyphs);
            for (int i = 0; i < listdddd.Count; i++)
            {
                TTGlyphData glyphData = new TTGlyphData(EMHaight);
                int idx = (int)listdddd.GetByIndex(i);
                ReadGlyphData(idx, oldGlyf, glyphData);
                results[i] = glyphData;
            }
            return results;
        }

        private void ReadGlyphData(int oldGlyphIndex, TableDirEntry oldGlyf, TTGlyphData glyphData)
        {
            // Composite glyphs recurse through their components, so this throws
            // InsufficientExecutionStackException instead of overflowing the stack on deeply
            // nested components.
            RuntimeHelpers.EnsureSufficientExecutionStack();
            // Indexes outside loca and zero-length glyphs (next offset not greater) add no points.
            if (oldGlyphIndex < 0 || oldGlyphIndex >= mOldLocations.Length - 1
                || mOldLocations[oldGlyphIndex + 1] <= mOldLocations[oldGlyphIndex])
                return;
            mReader.BaseStream.Position = oldGlyf.Offset + mOldLocations[oldGlyphIndex];
            short numberOfContours = mReader.ReadInt16();
            // Steps back over the contour count so each reader starts at the glyph header.
            mReader.BaseStream.Position -= 2;
            if (numberOfContours < 0)
                ReadCompositeGlyphData(glyphData, oldGlyf);
            else
                ReadSimpleGlyphData(glyphData);
        }

        private void ReadCompositeGlyphData(TTGlyphData glyphData, TableDirEntry oldGlyf)
        {
            int contourCount = mReader.ReadInt16();
            int minX = mReader.ReadInt16();
            int minY = mReader.ReadInt16();
            int maxX = mReader.ReadInt16();
            int maxY = mReader.ReadInt16();
            // Points of every component are appended to the same glyphData in component order.
            while (true)
            {
                GlyphFlags flags = (GlyphFlags)mReader.ReadUInt16();
                int glyphIndex = mReader.ReadUInt16();
                ushort argument1, argument2;
                float scaleX = 1;
                float scale10 = 1;
                float scale01 = 1;
                float scaleY = 1;
                if ((flags & GlyphFlags.ARG_1_AND_2_ARE_WORDS) != 0)
                {
                    argument1 = mReader.ReadUInt16();
                    argument2 = mReader.ReadUInt16();
                }
                else
                {
                    argument1 = mReader.ReadByte();
                    argument2 = mReader.ReadByte();
                }

                if ((flags & GlyphFlags.WE_HAVE_A_SCALE) != 0)
                {
                    scaleX = ReadF2Dot14();
                }
                else if ((flags & GlyphFlags.WE_HAVE_AN_X_AND_Y_SCALE) != 0)
                {
                    scaleX = ReadF2Dot14();
                    scaleY = ReadF2Dot14();
                }
                else if ((flags & GlyphFlags.WE_HAVE_A_TWO_BY_TWO) != 0)
                {
                    scaleX = ReadF2Dot14();
                    scale01 = ReadF2Dot14();
                    scale10 = ReadF2Dot14();
                    scaleY = ReadF2Dot14();
                }

                // The recursive read moves the stream, so the position after this component's
                // record is restored before the next flags are read.
                long tmp = mReader.BaseStream.Position;
                ReadGlyphData(glyphIndex, oldGlyf, glyphData);
                mReader.BaseStream.Position = tmp;
                if ((flags & GlyphFlags.MORE_COMPONENTS) == 0)
                {
                    if ((flags & GlyphFlags.WE_HAVE_INSTRUCTIONS) != 0)
                    {
                        int numInstructions = mReader.ReadUInt16();
                        byte[] instructions = mReader.ReadBytes(numInstructions);
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// The arithmetic shift gives the sign-extended top two bits as the integer part, and the
        /// low 14 bits divided by 16384 give the fraction: 0x6000 yields 1 + 0.5 = 1.5, and 0xC000
        /// yields -1 + 0 = -1.
        /// </summary>
        private float ReadF2Dot14()
        {
            short flags = mReader.ReadInt16();
            int intPart = flags >> 14;
            float floatPart = (flags & 0x3fff) / (float)0x4000;
            return (float)(intPart + floatPart);
        }

        private void ReadSimpleGlyphData(TTGlyphData glyphData)
        {
            int contourCount = mReader.ReadInt16();
            int minX = mReader.ReadInt16();
            int minY = mReader.ReadInt16();
            int maxX = mReader.ReadInt16();
            int maxY = mReader.ReadInt16();
            int[] contourEndPoints = new int[contourCount];
            for (int i = 0; i < contourCount; i++)
            {
                contourEndPoints[i] = mReader.ReadUInt16();
            }
            int pointCount = 0;
            for (int i = 0; i < contourEndPoints.Length; i++)
            {
                // For increasing end points this yields the last end point plus one; ends 3 and 7
                // give 4, then 8.
                pointCount = 1 + (pointCount < contourEndPoints[i] ? contourEndPoints[i] : pointCount);
            }

            int instructionCount = mReader.ReadUInt16();
            byte[] instructions = mReader.ReadBytes(instructionCount);


            byte[] outlineFlags = new byte[pointCount];
            for (int i = 0; i < pointCount; )
            {
                byte flag = mReader.ReadByte();
                outlineFlags[i] = flag;


                bool[] boolArray = MiscUtil.ByteToBool(outlineFlags[i]);
                // Entry 3 is the repeat flag: the next byte says how many more points reuse this
                // flag, capped so writing never passes pointCount.
                if (boolArray[3])
                {
                    byte repeat = mReader.ReadByte();
                    for (int j = 0; j < repeat && i + 1 < pointCount; j++)
                    {
                        i++;
                        outlineFlags[i] = flag;
                    }
                }
                i++;
            }


            int[] offsetXs = new int[pointCount];
            for (int i = 0; i < pointCount; i++)
            {
                bool[] boolArray = MiscUtil.ByteToBool(outlineFlags[i]);
                // Entry 1 set means a one-byte magnitude whose sign comes from entry 4; otherwise
                // entry 4 set means no bytes and a zero delta, and clear means a signed 16-bit
                // delta.
                if (boolArray[1])
                {
                    offsetXs[i] = mReader.ReadByte() * (boolArray[4] ? 1 : -1);
                }
                else
                {
                    offsetXs[i] = boolArray[4] ? offsetXs[i] : mReader.ReadInt16();
                }
            }


            int[] offsetYs = new int[pointCount];
            for (int i = 0; i < pointCount; i++)
            {
                // Same scheme for Y, using entries 2 and 5.
                bool[] boolArray = MiscUtil.ByteToBool(outlineFlags[i]);
                if (boolArray[2])
                {
                    offsetYs[i] = mReader.ReadByte() * (boolArray[5] ? 1 : -1);
                }
                else
                {
                    offsetYs[i] = boolArray[5] ? offsetYs[i] : mReader.ReadInt16();
                }
            }
            // Walks the contour end list alongside the points; each point is added with its stored
            // deltas, entry 0 of its flag and whether it closes a contour.
            int count = 0;
            for (int i = 0; i < pointCount; i++)
            {
                bool[] boolArray = MiscUtil.ByteToBool(outlineFlags[i]);
                bool endPoint = count < contourEndPoints.Length && contourEndPoints[count] == i;
                if (endPoint)
                {
                    count++;
                }

                glyphData.Points.Add(offsetXs[i], offsetYs[i], boolArray[0], endPoint);
            }
        }

        private static SortedIntegerList SwitchKeyValue(SortedIntegerList keyToValue)
        {
            SortedIntegerList results = new SortedIntegerList();
            for (int i = 0; i < keyToValue.Count; i++)
            {
                int key = keyToValue.GetKey(i);
                int value = (int)keyToValue.GetByIndex(i);
                results.Add(value, key);
            }
            return results;
        }

        private void ReadOldLocations(TableDirEntry oldLoca)
        {
            // Short loca stores offsets divided by two, so each is doubled: 0x0010 becomes 32
            // bytes. The entry count comes from the table length at 2 or 4 bytes per entry.
            mReader.BaseStream.Position = oldLoca.Offset;
            if (mIsLocaShort)
            {
                int count = oldLoca.Length / 2;
                mOldLocations = new int[count];
                for (int i = 0; i < count; i++)
                    mOldLocations[i] = mReader.ReadUInt16() * 2;
            }
            else
            {
                int count = oldLoca.Length / 4;
                mOldLocations = new int[count];
                for (int i = 0; i < count; i++)
                    mOldLocations[i] = mReader.ReadInt32();
            }
        }

        private void WriteNewLocations()
        {
            mNewLoca = new MemoryStream();
            BigEndianBinaryWriter writer = new BigEndianBinaryWriter(mNewLoca);
            // Halving is exact because every new offset is rounded up to a multiple of four.
            if (mIsLocaShort)
            {
                for (int i = 0; i < mNewLocations.Count; i++)
                {
                    writer.WriteUInt16((ushort)((int)mNewLocations[i] / 2));
                }
            }
            else
            {
                for (int i = 0; i < mNewLocations.Count; i++)
                {
                    writer.WriteInt32((int)mNewLocations[i]);
                }
            }
            writer.Flush();
        }

        private void WriteNewGlyphData(TableDirEntry oldGlyf, SortedIntegerList oldToNewGlyphIndexes)
        {
            // When several old indexes share a new index, the first one in key order is kept.
            newToOldGlyphIndexes = new SortedIntegerList();
            for (int i = 0; i < oldToNewGlyphIndexes.Count; i ++)
            {
                int oldIndex = oldToNewGlyphIndexes.GetKey(i);
                int newIndex = (int)oldToNewGlyphIndexes.GetByIndex(i);
                if (!newToOldGlyphIndexes.ContainsKey(newIndex))
                {
                    newToOldGlyphIndexes.Add(newIndex, oldIndex);
                }
            }

            mNewLocations = new ArrayList();
            mNewGlyf = new MemoryStream();
            BigEndianBinaryWriter glyfWriter = new BigEndianBinaryWriter(mNewGlyf);
            mNewHmtx = new MemoryStream();
            BigEndianBinaryWriter hmtxWriter = new BigEndianBinaryWriter(mNewHmtx);
            int n = 0;
            int lastOldIndex = -1;
            // Count is re-read each pass because component glyphs not yet mapped are appended to
            // newToOldGlyphIndexes inside the loop.
            while (n < newToOldGlyphIndexes.Count)
            {
                int oldIndex = (int)newToOldGlyphIndexes.GetByIndex(n);
                // Old indexes without a loca span are skipped and get no new entry.
                if (oldIndex >= this.mOldLocations.Length - 1)
                {
                    n ++;
                    continue;
                }

                int newIndex = (int)oldToNewGlyphIndexes[oldIndex];
                // Glyph starts are aligned to four bytes: at position 13 the glyph starts at 16,
                // and three zero bytes fill the gap.
                int position = ((int)glyfWriter.BaseStream.Position + 3) & ~3;
                // When keeping original indexes, each new index skipped since the previous glyph
                // gets an empty glyph (loca entry equal to the next start) and a zero metric, so
                // later glyph ids keep their slots. lastOldIndex holds the previous new index;
                // after 2 and before 5, indexes 3 and 4 are filled.
                if (this.mUseOriginIndex && lastOldIndex >= 0)
                {
                    HorizontalMetric zero = new HorizontalMetric(0, 0);
                    for (int j = lastOldIndex + 1; j < newIndex; j++)
                    {
                        mNewLocations.Add(position);
                        zero.Write(hmtxWriter);
                        mNumberOfHMetrics++;
                    }
                }

                mNewLocations.Add(position);
                HorizontalMetric hMetric = mHorizontalMetrics.GetHMetric(oldIndex);
                hMetric.Write(hmtxWriter);
                mNumberOfHMetrics++;
                lastOldIndex = newIndex;
                glyfWriter.WriteBytes(new byte[4], 0, position - (int)glyfWriter.BaseStream.Position);


                mReader.BaseStream.Position = oldGlyf.Offset + this.mOldLocations[oldIndex];
                int bytesLeft = mOldLocations[oldIndex + 1] - mOldLocations[oldIndex];
                int originalLength = bytesLeft;

                // A zero-length glyph writes no bytes; its loca entry equals the next one, which
                // makes it empty.
                if (bytesLeft > 0)
                {
                    short numberOfContours = mReader.ReadInt16();
                    // Simple outlines hold no glyph references, so they are copied byte for byte.
                    if (numberOfContours >= 0)
                    {
                        mReader.BaseStream.Position -= 2;
                        byte[] bytes = mReader.ReadBytes(originalLength);
                        glyfWriter.WriteBytes(bytes, 0, bytes.Length);
                        n ++;
                        continue;
                    }

                    glyfWriter.WriteInt16(numberOfContours);
                    byte[] bounds = mReader.ReadBytes(8);
                    glyfWriter.WriteBytes(bounds, 0, bounds.Length);
                    bytesLeft -= bounds.Length;

                    while (true)
                    {
                        GlyphFlags flags = (GlyphFlags)mReader.ReadUInt16();
                        glyfWriter.WriteUInt16((ushort)flags);
                        bytesLeft -= 2;
                        int oldIndex2 = mReader.ReadUInt16();
                        int newIndex2;
                        // A component glyph not yet in the subset gets the index after the largest
                        // new index (keys are sorted, so the last key is largest): with 7 as the
                        // largest it becomes 8. Both maps take it so the outer loop emits it
                        // later.
                        object o2 = oldToNewGlyphIndexes[oldIndex2];
                        if (o2 != null)
                        {
                            newIndex2 = (int)o2;
                        }
                        else
                        {
                            int tmp = newToOldGlyphIndexes.GetKey(newToOldGlyphIndexes.Count - 1);
                            newIndex2 = 1 + tmp;
                            oldToNewGlyphIndexes.Add(oldIndex2, newIndex2);
                            newToOldGlyphIndexes.Add(newIndex2, oldIndex2);
                        }
                        // Argument and transform bytes, sized from the flags, are copied
                        // unchanged; only the glyph index is rewritten.
                        byte[] componentBytes = mReader.ReadBytes(GetChildGlyphLength(flags));
                        glyfWriter.WriteUInt16((ushort)newIndex2);
                        bytesLeft -= 2;
                        glyfWriter.WriteBytes(componentBytes, 0, componentBytes.Length);
                        bytesLeft -= componentBytes.Length;

                        if ((flags & GlyphFlags.MORE_COMPONENTS) == 0)
                        {
                            if ((flags & GlyphFlags.WE_HAVE_INSTRUCTIONS) != 0)
                            {
                                int length = mReader.ReadUInt16();
                                byte[] instructions = mReader.ReadBytes(length);
                                glyfWriter.WriteUInt16((ushort)length);
                                bytesLeft -= 2;
                                glyfWriter.WriteBytes(instructions, 0, instructions.Length);
                                bytesLeft -= instructions.Length;
                            }
                            // Bytes left in the old glyph after the last component are skipped in
                            // the source and written as zeros, so the copy keeps the original
                            // length.
                            if (bytesLeft > 0)
                            {
                                mReader.ReadBytes(bytesLeft);
                                glyfWriter.WriteBytes(new byte[20], 0, bytesLeft);
                            }
                            break;
                        }
                    }
                }

                n ++;
            }

            // The table end is padded to four bytes and becomes the closing loca entry.
            int tempPosition = ((int)glyfWriter.BaseStream.Position + 3) & ~3;
            glyfWriter.WriteBytes(new byte[4], 0, tempPosition - (int)glyfWriter.BaseStream.Position);
            glyfWriter.Flush();

            // With original indexes kept, loca is filled up to the old glyph count. One zero full
            // metric follows, then only zero bearings, matching hmtx where glyphs past the full
            // records reuse the last advance width.
            if (this.mUseOriginIndex)
            {
                for (int i = lastOldIndex + 1; i < mOldLocations.Length - 1; i++)
                {
                    mNewLocations.Add(tempPosition);
                }
                if (lastOldIndex + 1 < mOldLocations.Length - 1)
                {
                    HorizontalMetric zero = new HorizontalMetric(0, 0);
                    zero.Write(hmtxWriter);
                    mNumberOfHMetrics++;
                }
                for (int i = lastOldIndex + 2; i < mOldLocations.Length - 1; i++)
                {
                    hmtxWriter.WriteInt16(0);
                }
            }

            // The closing entry marks the end of the glyf data, so loca has one more entry than
            // there are glyphs.
            mNewLocations.Add(tempPosition);
            hmtxWriter.Flush();
        }

        /// <summary>
        /// Counts the bytes after the glyph index in one component record: 2 or 4 for the arguments
        /// plus 2, 4 or 8 for the transform. Word arguments with separate X and Y scales give 4 + 4
        /// = 8.
        /// </summary>
        private static int GetChildGlyphLength(GlyphFlags flags)
        {
            int length;
            if ((flags & GlyphFlags.ARG_1_AND_2_ARE_WORDS) != 0)
                length = 4;
            else
                length = 2;
            if ((flags & GlyphFlags.WE_HAVE_A_SCALE) != 0)
                length += 2;
            else if ((flags & GlyphFlags.WE_HAVE_AN_X_AND_Y_SCALE) != 0)
                length += 4;
            else if ((flags & GlyphFlags.WE_HAVE_A_TWO_BY_TWO) != 0)
                length += 8;
            return length;
        }
    }
}
