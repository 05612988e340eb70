/*
 * Reads and looks up a cmap format 8 subtable, in which each group maps an inclusive range of
 * 32-bit character codes to consecutive glyph indices, starting from a given glyph.
 */
namespace Aspose.Font.TtfCMapFormats
{
    using Aspose.Font.Ttf;

    /// <summary>
    /// Defines mixed 16-bit and 32-bit coverage mapping (format eight).
    /// </summary>
    public class TtfCMapFormat8Table : TtfCMapFormatBaseTable
    {
        private byte[] is32;

        private SequentialMapGroup[] groups;

        internal override void ReadData(BinaryFontReader ttfReader)
        {
            // reserved
            ttfReader.ReadUInt32();
            // length
            ttfReader.ReadUInt32();
            // The 8192-byte is32 bitmap is read in full so that the group count after it is read
            // from the right position.
            this.is32 = new byte[8192];
            for (int i = 0; i < this.is32.Length; i++)
            {
                this.is32[i] = ttfReader.ReadUInt8Checked();
            }

            uint num_groups = ttfReader.ReadUInt32();
            this.groups = new SequentialMapGroup[num_groups];
            for (int j = 0; j < num_groups; j++)
            {
                this.groups[j] = new SequentialMapGroup();
                this.groups[j].StartCharCode = ttfReader.ReadUInt32();
                this.groups[j].EndCharCode = ttfReader.ReadUInt32();
                this.groups[j].StartGlyphId = ttfReader.ReadUInt32();
            }

            base.ReadData(ttfReader);
        }

        /// <summary>
        /// Scans the groups in stored order and returns StartGlyphId plus the code's distance from
        /// StartCharCode. For example, a group from 0x10000 to 0x10010 starting at glyph 100 maps
        /// 0x10005 to 105. Codes in no group map to 0.
        /// </summary>
        public override uint GetGlyphIndex(uint charCode)
        {
            for (int i = 0; i < this.groups.Length; i++)
            {
                if ((charCode >= this.groups[i].StartCharCode) && (charCode <= this.groups[i].EndCharCode))
                {
                    return this.groups[i].StartGlyphId + charCode - this.groups[i].StartCharCode;
                }
                else
                {
                    // When StartCharCode <= EndCharCode this test amounts to charCode <
                    // StartCharCode; for groups kept in ascending order, no later group can then
                    // contain the code.
                    if ((charCode < this.groups[i].EndCharCode) && (charCode < this.groups[i].StartCharCode))
                    {
                        break;
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// One group; both char code bounds are inclusive.
        /// </summary>
        private sealed class SequentialMapGroup
        {
            public uint StartCharCode;

            public uint EndCharCode;

            public uint StartGlyphId;
        }
    }
}
