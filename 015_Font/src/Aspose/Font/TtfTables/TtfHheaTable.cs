/*
 * Holds the horizontal header fields of a TrueType font, loads them from font data and writes them
 * back as a big-endian byte block. ReadData seeks to the table's offset and reads every field in
 * file order, discarding four reserved shorts. When the table is used, WriteData first calls
 * InitCreateTable, which recomputes advanceWidthMax, minLeftSideBearing, minRightSideBearing and
 * xMaxExtent from the hmtx and maxp tables and each glyph's bounding box, and then writes the
 * fields in the same order they are read. CopyFrom copies every field from another table of this
 * type, and the internal setters adjust single fields before writing.
 */
using Aspose.Font.Ttf;
using System;
using System.IO;

namespace Aspose.Font.TtfTables
{
    /// <summary>      
    /// TtfHheaTable represents the hhea table of the True Type font. 
    /// It contains horizontal header data. 
    /// </summary>  
    public class TtfHheaTable : TtfTableBase
    {
        /// <summary>       
        /// Version number.
        /// </summary>
        private float version = 1f;

        /// <summary>     
        /// Ascender.
        /// </summary>
        private short ascent;

        /// <summary>      
        /// Descender.
        /// </summary>
        private short descent;

        /// <summary>      
        /// LineGap.
        /// </summary>
        private short lineGap;

        /// <summary>      
        /// Maximum advance width value in 'hmtx' table.
        /// </summary>       
        private UInt16 advanceWidthMax;

        /// <summary>      
        /// Minimum left sidebearing value in 'hmtx' table. 
        /// </summary>     
        private short minLeftSideBearing;

        /// <summary>        
        /// Minimum right sidebearing value; calculated as Min(aw - lsb - (xMax - xMin)).
        /// </summary>  
        private short minRightSideBearing;

        /// <summary>       
        /// Max(lsb + (xMax - xMin)).
        /// </summary>        
        private short xMaxExtent;

        /// <summary>      
        /// Defines the slope of the cursor (rise/run);        
        /// </summary>
        private short caretSlopeRun;

        /// <summary>      
        /// Defines the slope of the cursor (rise/run); 
        /// </summary>
        private short caretSlopeRise;

        /// <summary>      
        /// The amount by which a slanted highlight on a glyph needs to be shifted to produce the best appearance.
        /// </summary>     
        private short caretOffset;

        /// <summary>      
        /// Number of LongMetric entries in the 'hmtx' table = numGlyphs.
        /// </summary>     
        private UInt16 numOfLongHorMetrics;

        /// <summary>      
        /// Data format.
        /// </summary>        
        private short metricDataFormat;


        /// <summary>      
        /// Constructor
        /// </summary>
        /// <param name="tableRepo">TtfTableRepository</param>
        /// <param name="ttfFont">TtfFont</param>        
        internal TtfHheaTable(TtfTableRepository tableRepo, TtfFont ttfFont)
            : base(tableRepo, ttfFont)
        {
        }

        /// <summary>       
        /// Returns a table tag.
        /// </summary>
        /// <value>The tag of table.</value>
        public static string Tag
        {
            get
            {
                return StringDecoder.GetString(1905221476);
            }
        }

        /// <summary>      
        /// Version number.
        /// </summary>
        public float Version
        {
            get
            {
                return version;
            }
        }

        /// <summary>     
        /// Number of LongHorMetric entries in the 'hmtx' table = numGlyphs.
        /// </summary> 
        public UInt16 NumOfLongHorMetrics
        {
            get
            {
                return numOfLongHorMetrics;
            }
        }

        /// <summary>
        /// WriteData writes this value as given and never recomputes it, so it must be kept
        /// consistent with the hmtx table by whoever calls this.
        /// </summary>
        internal void SetNumOfLongHorMetrics(UInt16 pNumOfLongHorMetrics)
        {
            numOfLongHorMetrics = pNumOfLongHorMetrics;
        }

        /// <summary>       
        /// Maximum advance width value in 'hmtx' table.
        /// </summary>       
        public UInt16 AdvanceWidthMax
        {
            get
            {
                return advanceWidthMax;
            }

        }

        /// <summary>       
        /// Minimum right sidebearing value;
        /// </summary>        
        public short MinRightSideBearing
        {
            get
            {
                return minRightSideBearing;
            }
        }

        /// <summary>
        /// When the table is used, WriteData runs InitCreateTable, which resets and recomputes this
        /// field, so a value set here is replaced before it is written.
        /// </summary>
        internal void SetMinRightSideBearing(Int16 pMinRightSideBearing)
        {
            minRightSideBearing = pMinRightSideBearing;
        }

        /// <summary>     
        /// Minimum left sidebearing value in 'hmtx' table.
        /// </summary> 
        public short MinLeftSideBearing
        {
            get
            {
                return minLeftSideBearing;
            }
        }

        /// <summary>
        /// Like the right side bearing, this value is recomputed by InitCreateTable during
        /// WriteData for a used table.
        /// </summary>
        internal void SetMinLeftSideBearing(Int16 pMinLeftSideBearing)
        {
            minLeftSideBearing = pMinLeftSideBearing;
        }

        /// <summary>        
        /// Max(lsb + (xMax - xMin)).
        /// </summary>  
        public short XMaxExtent
        {
            get
            {
                return xMaxExtent;
            }
        }

        /// <summary>
        /// Recomputed by InitCreateTable during WriteData for a used table, so this setter only
        /// affects what is read back before the next write.
        /// </summary>
        internal void SetXMaxExtent(Int16 pXMaxExtent)
        {
            xMaxExtent = pXMaxExtent;
        }

        /// <summary>      
        /// Ascender.
        /// </summary>
        public short Ascent
        {
            get
            {
                return ascent;
            }
        }

        /// <summary>
        /// Ascent is not derived from glyph data, so a value set here is written unchanged.
        /// </summary>
        internal void SetAscent(Int16 pAscent)
        {
            ascent = pAscent;
        }

        /// <summary>       
        /// Descender.
        /// </summary>
        public short Descent
        {
            get
            {
                return descent;
            }
        }

        /// <summary>
        /// Descent is written unchanged by WriteData, as with Ascent.
        /// </summary>
        internal void SetDescent(Int16 pDescent)
        {
            descent = pDescent;
        }

        /// <summary>      
        /// LineGap.
        /// </summary>
        public short LineGap
        {
            get
            {
                return lineGap;
            }
        }



        /// <summary>      
        /// Defines the slope of the cursor (rise/run); 
        /// </summary>
        public short CaretSlopeRun
        {
            get
            {
                return caretSlopeRun;
            }
        }


        /// <summary>     
        /// Defines the slope of the cursor (rise/run);        
        /// </summary>
        public short CaretSlopeRise
        {
            get
            {
                return caretSlopeRise;
            }
        }


        /// <summary>      
        /// Data format.
        /// </summary>
        public short MetricDataFormat
        {
            get
            {
                return metricDataFormat;
            }
        }

        /// <summary>
        /// The amount by which a slanted highlight on a glyph needs to be shifted to produce the best appearance.
        /// </summary>   
        public short CaretOffset
        {
            get
            {
                return caretOffset;
            }
        }


        /// <summary>
        /// Loading table from ttf
        /// </summary>
        /// <param name="zr">Font data reader</param>
        internal override void ReadData(BinaryFontReader zr)
        {
            // Seeking first lets tables be read in any order, and the reads that follow must stay
            // in this exact sequence because each one advances the reader to the next field.
            zr.SeekTo(this.Offset);
            this.version = zr.ReadFixed();
            this.ascent = zr.ReadShort();
            this.descent = zr.ReadShort();
            this.lineGap = zr.ReadShort();
            this.advanceWidthMax = zr.ReadUShort();
            this.minLeftSideBearing = zr.ReadShort();
            this.minRightSideBearing = zr.ReadShort();
            this.xMaxExtent = zr.ReadShort();
            // In the file, rise comes before run, which is the reverse of the property order
            // above, so these two reads must not be swapped.
            this.caretSlopeRise = zr.ReadInt16();
            this.caretSlopeRun = zr.ReadInt16();
            this.caretOffset = zr.ReadInt16();
            // The four reserved shorts are read and dropped only to advance the reader, so
            // metricDataFormat and numOfLongHorMetrics are taken from their correct positions.
            zr.ReadInt16(); // Reserved
            zr.ReadInt16(); // Reserved
            zr.ReadInt16(); // Reserved
            zr.ReadInt16(); // Reserved
            this.metricDataFormat = zr.ReadInt16();
            this.numOfLongHorMetrics = zr.ReadUInt16();
            base.ReadData(zr);
        }

        /// <summary>
        /// A used table is rebuilt from its fields, and any other table is left to the base
        /// implementation; the field order here mirrors ReadData, which gives a 4-byte fixed
        /// version followed by sixteen 2-byte values, 36 bytes in all.
        /// </summary>
        internal override void WriteData(out byte[] bytes, out uint checkSum, out uint tableLength)
        {
            if (this.IsUsed())
            {
                using (MemoryStream wstream = new MemoryStream())
                {
                    using (BigEndianWriter w = new BigEndianWriter(wstream, true))
                    {
                        // This must run before the writes below, because it refreshes four of the
                        // fields being written from the current hmtx table and glyph boxes.
                        InitCreateTable();

                        w.WriteFixedFloat(version);
                        w.WriteShort(ascent);
                        w.WriteShort(descent);
                        w.WriteShort(lineGap);
                        w.WriteUShort(advanceWidthMax);
                        w.WriteShort(minLeftSideBearing);
                        w.WriteShort(minRightSideBearing);
                        w.WriteShort(xMaxExtent);
                        w.WriteInt16(caretSlopeRise);
                        w.WriteInt16(caretSlopeRun);
                        w.WriteInt16(caretOffset);
                        // The four reserved shorts are always written as zero, whatever the source
                        // font held there.
                        w.WriteInt16(0);
                        w.WriteInt16(0);
                        w.WriteInt16(0);
                        w.WriteInt16(0);
                        w.WriteInt16(metricDataFormat);
                        w.WriteUInt16(numOfLongHorMetrics);

                        CreateTableBytes(w, wstream, out bytes, out checkSum, out tableLength);
                    }
                }
            }
            else
            {
                base.WriteData(out bytes, out checkSum, out tableLength);
            }
        }

        /// <summary>
        /// A null source is ignored and leaves this table unchanged, while a source of any other
        /// table type raises a FontDataException whose message carries this table's tag.
        /// </summary>
        internal override void CopyFrom(TtfTableBase table)
        {
            if (table == null)
            {
                return;
            }

            var hheaTable = table as TtfHheaTable;
            if (hheaTable == null)
            {
                var msg = MessageFormatter.CreateFormatted(ErrorDescriptors.ErrorDescriptor05.GetTag(), ErrorDescriptors.ErrorDescriptor05.GetText(), new object[] { Tag });
                throw ExceptionFactory.CreateException(typeof(FontDataException), msg);
            }

            version = hheaTable.version;
            numOfLongHorMetrics = hheaTable.NumOfLongHorMetrics;
            advanceWidthMax = hheaTable.advanceWidthMax;
            minLeftSideBearing = hheaTable.minLeftSideBearing;
            ascent = hheaTable.ascent;
            descent = hheaTable.descent;
            lineGap = hheaTable.lineGap;
            metricDataFormat = hheaTable.metricDataFormat;
            minRightSideBearing = hheaTable.minRightSideBearing;
            xMaxExtent = hheaTable.xMaxExtent;
            caretSlopeRise = hheaTable.caretSlopeRise;
            caretSlopeRun = hheaTable.CaretSlopeRun;
            caretOffset = hheaTable.caretOffset;
        }

        /// <summary>
        /// Resets the four derived fields and uses 32767 as a sentinel for both minimums, so that
        /// the first glyph seen replaces it; it then visits glyph ids 0 through NumGlyphs - 1 using
        /// either a single-metric path or a general path.
        /// </summary>
        private void InitCreateTable()
        {
            advanceWidthMax = 0;
            xMaxExtent = 0;
            minLeftSideBearing = 32767; //short.MaxValue;
            minRightSideBearing = 32767; //short.MaxValue;

            try
            {
                // Without an hmtx table no glyph is scanned, so advanceWidthMax and xMaxExtent
                // stay 0 and the finally block turns both minimums into 0.
                if (TtfTables.HmtxTable != null)
                {
                    // With a single long metric, its advance width applies to every glyph.
                    // Glyph 0 takes its lsb from that metric and later glyphs from LeftSidebearings.
                    if (TtfTables.HmtxTable.HMetrics.Count == 1)
                    {
                        // Example: for a shared advance of 1000, a glyph with an lsb of 50 and a
                        // bounding box 800 wide gives rsb = 1000 - 50 - 800 = 150 and extent = 50
                        // + 800 = 850.
                        TtfHmtxTable.LongHorMetric mtx = TtfTables.HmtxTable.HMetrics[0];
                        ushort hAdvanceWidth = mtx.AdvanceWidth;
                        advanceWidthMax = hAdvanceWidth;
                        for (int i = 0; i < TtfTables.MaxpTable.NumGlyphs; i++)
                        {
                            Int16 lsb;
                            if (i == 0)
                            {
                                lsb = mtx.LeftSideBearing;
                            }
                            else if (i - 1 < TtfTables.HmtxTable.LeftSidebearings.Length)
                            {
                                lsb = TtfTables.HmtxTable.LeftSidebearings[i - 1];
                            }
                            else
                            {
                                // A glyph beyond the end of LeftSidebearings is skipped
                                // completely, so it adds nothing to any of the minimums or
                                // maximums.
                                continue;
                            }

                            if (lsb < minLeftSideBearing)
                            {
                                minLeftSideBearing = lsb;
                            }

                            var g = GetTableRepository().GetFont().GetGlyphById(((uint)i));
                            // The result is an int, and the cast below keeps it within short only
                            // in the default unchecked context, where out-of-range values wrap.
                            var rsb = hAdvanceWidth - lsb - (g.GlyphBBox.XMax - g.GlyphBBox.XMin);
                            if (rsb < minRightSideBearing)
                            {
                                minRightSideBearing = (short)rsb;
                            }

                            var extent = lsb + (g.GlyphBBox.XMax - g.GlyphBBox.XMin);
                            if (extent > xMaxExtent)
                            {
                                xMaxExtent = (short)extent;
                            }
                        }
                        // Returning here skips the general loop, but the finally block still runs
                        // and still clears any remaining sentinels.
                        return;
                    }

                    for (int i = 0; i < TtfTables.MaxpTable.NumGlyphs; i++)
                    {
                        var g = GetTableRepository().GetFont().GetGlyphById(((uint)i));

                        ushort hAdvanceWidth;
                        Int16 lsb;
                        // The glyph has its own long metric, so its advance width and lsb come
                        // from that entry and all four derived values are updated.
                        if (i <= TtfTables.HmtxTable.HMetrics.Count - 1)
                        {
                            hAdvanceWidth = TtfTables.HmtxTable.HMetrics[i].AdvanceWidth;
                            lsb = TtfTables.HmtxTable.HMetrics[i].LeftSideBearing;

                            if (TtfTables.HmtxTable.HMetrics[i].AdvanceWidth > advanceWidthMax)
                            {
                                advanceWidthMax = hAdvanceWidth;
                            }

                            if (lsb < minLeftSideBearing)
                            {
                                minLeftSideBearing = lsb;
                            }

                            var rsb = hAdvanceWidth - lsb - (g.GlyphBBox.XMax - g.GlyphBBox.XMin);
                            if (rsb < minRightSideBearing)
                            {
                                minRightSideBearing = (short)rsb;
                            }

                            var extent = lsb + (g.GlyphBBox.XMax - g.GlyphBBox.XMin);
                            if (extent > xMaxExtent)
                            {
                                xMaxExtent = (short)extent;
                            }

                        }
                        else 
                        {
                            // Glyphs past the long metrics take their lsb from LeftSidebearings at
                            // i - HMetrics.Count, so with 3 long metrics glyph 5 uses entry 2;
                            // with a single metric this matches the i - 1 used above. For these
                            // glyphs, only minLeftSideBearing is updated: their advance width,
                            // right bearing and extent are not computed.
                            int leftSideBearingsIndex = i - TtfTables.HmtxTable.HMetrics.Count;

                            if (leftSideBearingsIndex >= 0 && leftSideBearingsIndex < TtfTables.HmtxTable.LeftSidebearings.Length)
                            {
                                if (TtfTables.HmtxTable.LeftSidebearings[leftSideBearingsIndex] < minLeftSideBearing)
                                {
                                    minLeftSideBearing = TtfTables.HmtxTable.LeftSidebearings[leftSideBearingsIndex];
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                // A remaining sentinel means no glyph changed the minimum, for example when there
                // are no glyphs or no hmtx table, so 0 is stored instead of 32767; because this
                // sits in finally, it also runs if a lookup throws partway through the scan.
                if (minLeftSideBearing == 32767)
                {
                    minLeftSideBearing = 0;
                }
                if (minRightSideBearing == 32767)
                {
                    minRightSideBearing = 0;
                }
            }
        }
    }
}
