using System;
using System.IO;

namespace Aspose.Font.TtfTables
{
    /// <summary>
    /// LTSH_ table.
    /// </summary>
    public class TtfLtshTable : TtfTableBase
    {
        #region Constants and Fields

        /// <summary>
        /// Version (can be set to any value).
        /// </summary>
        private ushort version;

        /// <summary>
        /// Number of vertical pels (from the scan converter) devices must use to be able to reliably 
        /// and comparably determine when to use grid-fitted y coordinates for a glyph.
        /// </summary>
        private ushort numGlyphs;
        
        /// <summary>
        /// Array of unsigned bytes indicating, per glyph index, the vertical pel height at which point a 
        /// scan converter should use grid-fitted y coordinates.
        /// </summary>
        private byte[] yPel;

        #endregion

        #region Public Properties
        /// <summary>
        /// Gets the tag that coresponds to this kind of table.
        /// </summary>
        public static string Tag
        {
            get { return "LTSH"; }
        }

        /// <summary>
        /// Gets the version of the LTSH table.
        /// </summary>
        public ushort Version
        {
            get
            {
                // Each access first calls GetTableInformation, so the fields are read from the
                // table data on demand rather than trusted as already filled.
                this.GetTableInformation();
                return this.version;
            }
        }

        /// <summary>
        /// Gets the quantity of glyphs.
        /// </summary>
        public ushort NumGlyphs
        {
            get
            {
                this.GetTableInformation();
                return this.numGlyphs;
            }
        }

        /// <summary>
        /// Gets Number of vertical pels by glyphNumber
        /// ScanConverter should use grid-fitted y coordinates.
        /// </summary>
        public byte GetYPel(ushort glyphNum)
        {
            this.GetTableInformation();
            // numGlyphs is promoted to int before the subtraction, so with zero glyphs the bound
            // is -1 and every index returns 0 instead of indexing the array.
            if (glyphNum > this.numGlyphs - 1)
            {
                // Out-of-range glyph indices yield 0 rather than throwing, so callers cannot tell
                // "no entry" from a stored zero.
                return 0;
            }

            return this.yPel[glyphNum];
        }

        #endregion

        /// <summary>
        /// Fill the raw bytes field of this table.
        /// </summary>
        /// <param name="reader">
        /// The binary input.
        /// </param>
        internal override void Read(BinaryFontReader reader)
        {
            base.Read(reader);
        }

        /// <summary>
        /// Read table's information from raw bytes.
        /// </summary>
        /// <param name="reader">
        /// The binary input.
        /// </param>
        internal override void Parse(BinaryFontReader reader)
        {
            base.Parse(reader);

            // Only tables loaded from font data have bytes at Offset to parse; a table built in
            // code is reset to an empty state instead.
            if (!this.IsCreatedByUser())
            {
                reader.SeekTo(this.Offset);

                this.version = reader.ReadUInt16();
                this.numGlyphs = reader.ReadUInt16();
                // The array length comes straight from the stored count, so a count of 0 gives an
                // empty array and the loop reads nothing past the two header fields.
                this.yPel = new byte[this.numGlyphs];
                for (int i = 0; i < this.numGlyphs; i++)
                {
                    this.yPel[i] = reader.ReadByte();
                }
            }
            else
            {
                // Leaves an empty yPel array rather than null, so GetYPel and Serialize see zero
                // glyphs instead of failing.
                this.NullifyTableFields();
            }
        }

        /// <summary>
        /// Overrides parent methods. Recalculates raw bytes and table's length, offset and checksum.
        /// </summary>
        /// <param name="bytesWritten">
        /// The bytes Written.
        /// </param>
        /// <param name="tableOffset">
        /// The offset from offset subtable start to table first byte.
        /// </param>
        /// <param name="checkSum">
        /// The check sum.
        /// </param>
        internal override void Serialize(out byte[] bytesWritten, out uint tableOffset, out uint checkSum)
        {
            // Only tables built in code are rebuilt from fields; loaded tables keep their original
            // bytes through the base serializer.
            if (this.IsCreatedByUser())
            {
                using (MemoryStream ms = new MemoryStream())
                using (var dw = new BigEndianWriter(ms, true))
                {
                    dw.WriteUInt16(this.version);
                    dw.WriteUInt16(this.numGlyphs);
                    // Writes exactly numGlyphs bytes, so yPel must hold at least that many entries
                    // or indexing throws.
                    for (int i = 0; i < this.numGlyphs; ++i)
                    {
                        dw.WriteUInt8(this.yPel[i]);
                    }

                    this.RecalcBytes(dw, ms, out bytesWritten, out tableOffset, out checkSum);
                }
            }
            else
            {
                base.Serialize(out bytesWritten, out tableOffset, out checkSum);
            }
        }

        /// <summary>
        /// Nullifies table fields.
        /// </summary>
        private void NullifyTableFields()
        {
            this.version = 0;
            this.numGlyphs = 0;
            this.yPel = new byte[0];
        }

        /// <summary>
        /// Replaces current tables fields by other ones.
        /// </summary>
        /// <param name="table">
        /// The table.
        /// </param>
        internal override void CopyFrom(TtfTableBase table)
        {
            if (table == null)
            {
                return;
            }

            // Table with other table type isn't accepted
            TtfLtshTable tltshTable = table as TtfLtshTable;
            if (tltshTable == null)
            {
                throw ExceptionFactory.CreateException(
                    typeof(FontDataException),
                    MessageFormatter.Create(
                        ErrorDescriptors.ErrorDescriptor05.GetCode(),
                        ErrorDescriptors.ErrorDescriptor05.GetMessage(),
                        new object[] { Tag }));
            }

            // Version goes through the public getter, which parses the source table first; the
            // later fields are read directly and rely on that parse.
            this.version = tltshTable.Version;
            this.numGlyphs = tltshTable.numGlyphs;
            // A fresh array is allocated so the two tables never share one yPel buffer.
            this.yPel = new byte[tltshTable.numGlyphs];
            Array.Copy(tltshTable.yPel, this.yPel, tltshTable.numGlyphs);
        }
    }
}
