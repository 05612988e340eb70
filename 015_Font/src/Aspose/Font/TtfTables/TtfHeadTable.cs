using Aspose.Font.Ttf;
using System;
using System.Text;
using System.IO;

namespace Aspose.Font.TtfTables
{
    /// <summary>      
    /// TtfHeadTable  represents the head table of True Type font.
    /// It contains font header information. 
    /// </summary>  
    public class TtfHeadTable : TtfTableBase
    {
        /// <summary>      
        /// Font version.
        /// </summary>
        private float version = 1.0f;

        /// <summary>      
        /// Font bit flags. 
        /// </summary>
        private UInt16 flags = 0;

        /// <summary>      
        /// Font revision.
        /// </summary>  
        private float fontRevision = 0;

        /// <summary>      
        /// Checksum adjustment.
        /// </summary>
        private UInt32 checkSumAdjustment = 0;

        /// <summary>      
        /// Magic number.
        /// Must be 0x5F0F3CF5. 
        /// </summary> 
        private UInt32 magicNumber = 0x5F0F3CF5;

        /// <summary>     
        /// Number of units per em.
        /// </summary>
        private UInt32 unitsPerEM = 2048;

        /// <summary>     
        /// Creation date.
        /// </summary>
        private DateTime created = DateTime.Now;

        /// <summary>     
        /// Last modified date. 
        /// </summary>
        private DateTime modified = DateTime.Now;

        /// <summary>      
        ///  Minimum x of glyph bounding boxes in this font. 
        /// </summary> 
        private Int16 xMin = 0;

        /// <summary>      
        /// Minimum y of glyph bounding boxes in this font.
        /// </summary>  
        private Int16 yMin = 0;

        /// <summary>        
        /// Maximum x of glyph bounding boxes in this font.
        /// </summary> 
        private Int16 xMax;

        /// <summary>         
        /// Maximum y of glyph bounding boxes in this font.
        /// </summary>
        private Int16 yMax;

        /// <summary>        
        /// Mac specific font styles.
        /// </summary>  
        private UInt16 macStyle = 0;

        /// <summary>        
        /// Smallest readable size in pixels.
        /// </summary>  
        private UInt16 lowestRecPPEM = 0x06;

        /// <summary>         
        /// Font direction hint deprecated
        /// </summary>
        private Int16 fontDirectionHint = 0;

        /// <summary>        
        /// IndexToLocFormat defines loca table format.
        /// </summary>
        private Int16 indexToLocFormat = 1;

        /// <summary>         
        /// Glyph data format.
        /// </summary>
        private Int16 glyphDataFormat = 0;


        /// <summary>
        /// Offset of the checksum adjustment within the table.
        /// </summary>
        internal Int64 DataSize;

        /// <summary>      
        /// Constructor
        /// </summary> 
        /// <param name="tableRepo">TtfTableRepository</param>
        /// <param name="ttfFont">TtfFont</param>             
        internal TtfHeadTable(TtfTableRepository tableRepo, TtfFont ttfFont)
            : base(tableRepo, ttfFont)
        {
            // Until a file is read or a setter runs, the bounding box spans 0 to unitsPerEM on
            // both axes, which is 0 to 2048 by default. Later changes to unitsPerEM do not move
            // xMax or yMax.
            xMax = (Int16)unitsPerEM;
            yMax = (Int16)unitsPerEM;
        }

        /// <summary>     
        /// Returns a table tag.
        /// </summary>
        /// <value>The tag of table.</value>
        public static string Tag
        {
            get
            {
                return StringDecoder.GetString(1905221465);
            }
        }   

        /// <summary>       
        /// Font version.
        /// </summary>      
        public float Version
        {
            get
            {
                return version;
            }
        }

        /// <summary>      
        /// Font bit flags. 
        /// </summary>
        public UInt16 Flags
        {
            get
            {
                return flags;
            }
        }

        internal void SetFlags(ushort pFlags)
        {
            flags = pFlags;
        }

        /// <summary>      
        /// Font revision.
        /// </summary> 
        public float FontRevision
        {
            get
            {
                return fontRevision;
            }
        }

        internal void SetFontRevision(float pfontRevision)
        {
            fontRevision = pfontRevision;
        }

        /// <summary>     
        /// Checksum adjustment.
        /// </summary>
        public UInt32 CheckSumAdjustment
        {
            get
            {
                return checkSumAdjustment;
            }

        }

        /// <summary>      
        /// Magic number.
        /// Must be 0x5F0F3CF5. 
        /// </summary> 
        public UInt32 MagicNumber
        {
            get
            {
                return magicNumber;
            }
        }

        /// <summary>      
        /// Number of units per em.
        /// </summary>  
        public UInt32 UnitsPerEM
        {
            get
            {
                return unitsPerEM;
            }
        }


        /// <summary>
        /// Only the low 16 bits reach the file, because WriteData writes this value as UInt16.
        /// </summary>
        internal void SetUnitsPerEM(UInt32 pUnitsPerEM)
        {
            unitsPerEM = pUnitsPerEM;
        }

        /// <summary>       
        /// Creation date.
        /// </summary>
        public DateTime Created
        {
            get
            {
                return created;
            }
        }

        /// <summary>       
        /// Last modified date. 
        /// </summary>
        public DateTime Modified
        {
            get
            {
                return modified;
            }
        }

        /// <summary>      
        ///  Minimum x of glyph bounding boxes in this font. 
        /// </summary>       
        public Int16 XMin
        {
            get
            {
                return xMin;
            }
        }

        internal void SetXMin(Int16 pXMin)
        {
            xMin = pXMin;
        }

        /// <summary>      
        /// Minimum y of glyph bounding boxes in this font.
        /// </summary>     
        public Int16 YMin
        {
            get
            {
                return yMin;
            }
        }

        internal void SetYMin(Int16 pYMin)
        {
            yMin = pYMin;
        }

        /// <summary>    
        /// Maximum x of glyph bounding boxes in this font.
        /// </summary>
        public Int16 XMax
        {
            get
            {
                return xMax;
            }
        }

        internal void SetXMax(Int16 pXMax)
        {
            xMax = pXMax;
        }

        /// <summary>         
        /// Maximum y of glyph bounding boxes in this font.
        /// </summary>
        public Int16 YMax
        {
            get
            {
                return yMax;
            }
        }

        internal void SetYMax(Int16 pYMax)
        {
            yMax = pYMax;
        }

        /// <summary>      
        /// Mac specific font styles.
        /// </summary>
        public UInt16 MacStyle
        {
            get
            {
                return macStyle;
            }
        }

        internal void SetMacStyle(UInt16 pMacStyle)
        {
            macStyle = pMacStyle;
        }

        /// <summary>       
        /// Smallest readable size in pixels.
        /// </summary>        
        public UInt16 LowestRecPPEM
        {
            get
            {
                return lowestRecPPEM;
            }
        }


        internal void SetLowestRecPPEM(UInt16 pLowestRecPPEM)
        {
            lowestRecPPEM = pLowestRecPPEM;
        }

        /// <summary>      
        /// Font direction hint 
        /// </summary>
        public Int16 FontDirectionHint
        {
            get
            {
                return fontDirectionHint;
            }
        }


        internal void SetFontDirectionHint(Int16 pFontDirectionHint)
        {
            fontDirectionHint = pFontDirectionHint;
        }

        /// <summary>        
        /// IndexToLocFormat defines loca table format.
        /// </summary>       
        public Int16 IndexToLocFormat
        {
            get
            {
                return indexToLocFormat;
            }
        }

        internal void SetIndexToLocFormat(Int16 pIndexToLocFormat)
        {
            indexToLocFormat = pIndexToLocFormat;
        }

        /// <summary>        
        /// Glyph data format.
        /// </summary>
        public Int16 GlyphDataFormat
        {
            get
            {
                return glyphDataFormat;
            }
        }


        /// <summary>
        /// Loading table from ttf
        /// </summary>
        /// <param name="zr">Font data reader</param>
        internal override void ReadData(BinaryFontReader zr)
        {
            // Fields are read in their on-disk order, and WriteData writes them in the same
            // sequence.
            zr.SeekTo(this.Offset);
            this.version = zr.ReadFixed();
            this.fontRevision = zr.ReadFixed();
            // Kept as read; WriteData writes it back unchanged.
            this.checkSumAdjustment = zr.ReadUInt32();
            this.magicNumber = zr.ReadUInt32();
            this.flags = zr.ReadUInt16();
            // The on-disk field is 16 bits, so a value read from a file never exceeds 65535 even
            // though the field is UInt32.
            this.unitsPerEM = zr.ReadUInt16();
            this.created = zr.ReadMacDateLenient(true);
            this.modified = zr.ReadMacDateLenient(true);
            this.xMin = zr.ReadShort();
            this.yMin = zr.ReadShort();
            this.xMax = zr.ReadShort();
            this.yMax = zr.ReadShort();
            this.macStyle = zr.ReadUInt16();
            this.lowestRecPPEM = zr.ReadUInt16();
            this.fontDirectionHint = zr.ReadInt16();
            // 0 selects 16-bit halved loca offsets and 1 selects 32-bit offsets. The loca table
            // reads this value when it decodes its offsets.
            this.indexToLocFormat = zr.ReadInt16();
            this.glyphDataFormat = zr.ReadInt16();
            base.ReadData(zr);

        }

        /// <summary>
        /// Creating table for ttf
        /// </summary>
        /// <param name="bytes">Returns created table</param>
        /// <param name="checkSum">Returns checkSum</param>
        /// <param name="tableLength">Returns tableLength</param>
        internal override void WriteData(out byte[] bytes, out uint checkSum, out uint tableLength)
        {
            // version and fontRevision are 4-byte Fixed values, so checkSumAdjustment starts at
            // byte 4 + 4 = 8. DataSize is set before the branch, so it is 8 on every path.
            DataSize = 8;
            if (this.IsUsed())
            {
                // Only a version 1.0 table is rebuilt field by field here. Any other version, or a
                // table for which IsUsed() is false, is written by the base implementation.
                if (version == 1f)
                {
                    using (MemoryStream wstream = new MemoryStream())
                    {
                        using (BigEndianWriter w = new BigEndianWriter(wstream, true))
                        {
                            // The record is 54 bytes: four 4-byte values, two 16-bit values, two
                            // 8-byte dates and nine 16-bit values. The order must match ReadData
                            // exactly, or every later field shifts on a round trip.
                            w.WriteFixedFloat(version);
                            w.WriteFixedFloat(fontRevision);
                            w.WriteUInt32Copy(checkSumAdjustment);
                            w.WriteUInt32Copy(magicNumber);
                            w.WriteUInt16(flags);
                            // The cast keeps only the low 16 bits, so 65536 would be written as 0.
                            w.WriteUInt16((UInt16)unitsPerEM);
                            // Dates are written as they are held; Modified is not set to the save
                            // time here.
                            w.WriteMacDate(created);
                            w.WriteMacDate(modified);
                            w.WriteShort(xMin);
                            w.WriteShort(yMin);
                            w.WriteShort(xMax);
                            w.WriteShort(yMax);
                            w.WriteUInt16(macStyle);
                            w.WriteUInt16(lowestRecPPEM);
                            w.WriteInt16(fontDirectionHint);
                            // TtfLocaTable reads this value at save time to choose 16-bit or
                            // 32-bit offsets, so the header and the loca data always agree.
                            w.WriteInt16(indexToLocFormat);
                            w.WriteInt16(glyphDataFormat);
                            CreateTableBytes(w, wstream, out bytes, out checkSum, out tableLength);
                            // Returning here skips the base fallback once the table bytes exist.
                            return;
                        }
                    }
                }
            }
            base.WriteData(out bytes, out checkSum, out tableLength);
        }

    }
}
