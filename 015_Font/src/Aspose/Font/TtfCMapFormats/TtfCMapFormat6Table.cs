/*
 * Reads and looks up a cmap format 6 subtable, which maps one unbroken run of entryCount codes,
 * starting at firstCode, to glyph indices stored in an array.
 */
namespace Aspose.Font.TtfCMapFormats
{
    using System;
    using System.Collections.Generic;

    using Aspose.Font.Ttf;

    /// <summary>
    /// Defines trimmed table mapping (format six).
    /// </summary>
    public class TtfCMapFormat6Table : TtfCMapFormatBaseTable
    {
        /// <summary>
        /// First code covered; glyphIndexArray[0] belongs to this code.
        /// </summary>
        private ushort firstCode;

        private ushort entryCount;

        private ushort[] glyphIndexArray;

        internal override void ReadData(BinaryFontReader ttfReader)
        {
            // length
            ttfReader.ReadUInt16();
            // language
            ttfReader.ReadUInt16();
            this.firstCode = ttfReader.ReadUInt16();
            this.entryCount = ttfReader.ReadUInt16();
            // One glyph entry is read for each code, so the array length equals entryCount.
            this.glyphIndexArray = new ushort[this.entryCount];
            for (int i = 0; i < this.entryCount; i++)
            {
                this.glyphIndexArray[i] = ttfReader.ReadUInt16();
            }

            base.ReadData(ttfReader);
        }

        /// <summary>
        /// Returns all character codes in CMAP subtable.
        /// </summary>
        /// <returns> System.Collection.Generic.IEnumerable(UInt32). </returns>
        public override List<uint> GetAllCodes()
        {
            List<uint> result = new List<uint>();
            // End is exclusive and is computed from two 16-bit values, so the loop yields
            // firstCode through firstCode + entryCount - 1; for example, firstCode 32 and
            // entryCount 3 give 32, 33 and 34.
            uint end = (uint)(((uint)(this.firstCode + this.entryCount) > 0xFFFFFFFF) ? -1 : this.firstCode + this.entryCount);
            for (uint charcode = this.firstCode; charcode < end; charcode++)
            {
                result.Add(charcode);
            }

            return result;
        }

        /// <summary>
        /// Gets glyph index.
        /// </summary>
        /// <param name="charCode">char code.</param>
        /// <returns>Glyph index or zero in case of failure.</returns>
        public override uint GetGlyphIndex(uint charCode)
        {
            uint testCharCode = charCode;
            // Codes below firstCode or at or beyond firstCode + entryCount map to glyph 0. For
            // example, with firstCode 32 and entryCount 95, code 126 reads entry 94 and code 127
            // returns 0.
            if (testCharCode < this.firstCode)
            {
                return 0;
            }

            if (charCode >= this.firstCode + this.entryCount)
            {
                return 0;
            }

            return this.glyphIndexArray[charCode - this.firstCode];
        }
    }
}
