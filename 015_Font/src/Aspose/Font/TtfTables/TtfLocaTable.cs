using Aspose.Font.Ttf;
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace Aspose.Font.TtfTables
{
    /// <summary>      
    /// TtfLocaTable represents loca table.
    /// It contains offsets to glyphs.
    /// </summary>   
    public class TtfLocaTable : TtfTableBase
    {
        /// <summary>
        /// OffsetsList
        /// </summary>
        public class OffsetsList
        {
            /// <summary>
            /// List of offsets
            /// </summary>
            private List<uint> offsetsList;

            /// <summary>
            /// OffsetsList constructor
            /// </summary>
            /// <param name="numGlyphs">Number of glyphs</param>
            internal OffsetsList(int numGlyphs)
            {
                // This only reserves capacity; the list starts empty and grows through Add.
                offsetsList = new List<uint>(numGlyphs);
            }

            /// <summary>
            /// Offsets count
            /// </summary>
            public int Count
            {
                get
                {
                    return offsetsList.Count;
                }
            }

            /// <summary>
            /// The offset item by index
            /// </summary>
            /// <param name="index">item index</param>
            /// <returns>item's offset</returns>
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
                // Negative values wrap to large unsigned offsets.
                offsetsList.Add((uint)offset);
            }

            internal List<uint> GetOffsetsList()
            {
                return offsetsList;
            }
        }

        /// <summary>
        /// offsetsList
        /// </summary>
        private OffsetsList offsetsList;

        /// <summary>        
        /// Returns a table tag.
        /// </summary>
        /// <value>The tag of table.</value>
        public static string Tag
        {
            get
            {
                return StringDecoder.GetString(1905221579);
            }
        }

        /// <summary>      
        /// Offsets list.
        /// </summary>
        public virtual OffsetsList Offsets
        {
            get
            {
                this.EnsureDataIsLoaded();
                return offsetsList;
            }
        }


        /// <summary>
        /// Loading data from ttf.
        /// </summary>
        /// <param name="zr">Font data reader</param>
        internal override void ReadData(BinaryFontReader zr)
        {
            // Offsets are not read here but in ReadLocaData, which needs maxp and head data.
            base.ReadData(zr);
        }

        /// <summary>
        /// Initialize repository and loading offsetsList
        /// </summary>
        /// <param name="zr">Font data reader</param>
        internal override void ReadLocaData(BinaryFontReader zr)
        {
            base.ReadLocaData(zr);
            if (this.IsUsed() == false)
            {
                zr.SeekTo(this.Offset);
                // The glyph count and offset format come from maxp and head, so both must be read
                // before this table. One extra entry is read because the last offset marks the end
                // of the final glyph: glyph i spans Offsets[i] to Offsets[i + 1].
                int numGlyphs = TtfTables.MaxpTable.NumGlyphs;
                Int16 format = this.TtfTables.HeadTable.IndexToLocFormat;
                offsetsList = new OffsetsList(numGlyphs + 1);
                if (format == 0)
                {
                    for (int glyphId = 0; glyphId < numGlyphs + 1; glyphId++)
                    {
                        // Format 0 stores half the byte offset in 16 bits. A stored 150 means byte
                        // offset 300, and the largest reachable offset is 131070.
                        offsetsList.Add(zr.ReadUInt16() * 2);
                    }
                }
                else
                {
                    for (int glyphId = 0; glyphId < numGlyphs + 1; glyphId++)
                    {
                        offsetsList.Add(zr.ReadUInt32());
                    }
                }
            }
            else
            {
                // When IsUsed() is true, nothing is read from the file and the list starts empty.
                this.offsetsList = new OffsetsList(1);
            }
        }

        /// <summary>
        /// Updating checkSum and save bytes.
        /// </summary>
        /// <param name="bytes">Returns bytes</param>
        /// <param name="checkSum">Returns checkSum</param>
        /// <param name="tableLength">Returns tableLength</param>
        internal override void WriteData(out byte[] bytes, out uint checkSum, out uint tableLength)
        {
            if (this.IsUsed() == false)
            {
                base.WriteData(out bytes, out checkSum, out tableLength);
            }
            using (MemoryStream wstream = new MemoryStream())
            {
                using (BigEndianWriter w = new BigEndianWriter(wstream, true))
                {
                    for (int i = 0; i < this.Offsets.Count; i++)
                    {
                        // The format is taken from the head table at save time, so changing
                        // IndexToLocFormat re-encodes every entry. Any value other than 0 or 1
                        // writes no entries.
                        switch (TtfTables.HeadTable.IndexToLocFormat)
                        {
                            case 0:
                                // Halving drops the low bit, so only even offsets round-trip. The
                                // Int16 cast keeps the same 16 bits, so halved values up to 65535
                                // are written intact.
                                w.WriteInt16((Int16)(Offsets[i] / 2));
                                break;
                            case 1:
                                // The int cast keeps all 32 bits, so offsets above Int32.MaxValue
                                // are written unchanged.
                                w.WriteInt32((int)Offsets[i]);
                                break;
                        }
                    }

                    CreateTableBytes(w, wstream, out bytes, out checkSum, out tableLength);
                }
            }
        }
    }
}
