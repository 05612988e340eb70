/*
 * Builds shared string table items (type 19). Byte 0 is 0 for plain text or 1 for rich text, and
 * the length-prefixed string follows. Rich text then adds a 4-byte run count and 4 bytes per run.
 * Each run holds a 2-byte character index and a 2-byte font index, translated by
 * FindFontIndexInSheets to the font's position in the workbook font list.
 */
using System;
using System.Text;

namespace Aspose.Cells.OpenXLSB.Record
{
    class XlsbSSTItemRecord : XlsbRecord
    {
        internal XlsbSSTItemRecord()
        {
            identifier = 19;
        }

        internal void SetString(String stringValue)
        {
            // 5 is the flag byte plus the 4 length bytes; stringValue must not be null.
            this.data = new byte[5 + stringValue.Length * 2];
            int offset = 1;
            offset = XlsbHelper.WriteXLWideString(this.data, offset, stringValue);
        }
        internal void SetRichText(RichText richText, Workbook workbook)
        {
            byte[] runData = richText.FormatRuns;
            // Runs are built on demand when none are cached. Each run takes 4 bytes, so 8 bytes of
            // run data give a count of 2.
            if (runData == null)
            {
                runData = richText.BuildRuns(workbook.Worksheets);
            }
            int runDataSize = runData.Length;
            this.data = new byte[5 + richText.Value.Length * 2 + 4 + runDataSize];
            this.data[0] = 1;
            int offset = 1;
            offset = XlsbHelper.WriteXLWideString(this.data, offset, richText.Value);
            Array.Copy(BitConverter.GetBytes(runData.Length / 4), 0, this.data, offset, 4);
            offset += 4;
            for (int i = 0; i < runDataSize; i += 4)
            {
                int ich = BitConverter.ToUInt16(runData, i);
                int fontIndex = BitConverter.ToUInt16(runData, i + 2);
                // A font that is not found yields -1, which is written as 0xFFFF in the 2-byte
                // slot.
                int xlsFontIndex = FindFontIndexInSheets(fontIndex, workbook.Worksheets);
                Array.Copy(BitConverter.GetBytes(ich), 0, this.data, offset, 2);
                offset += 2;
                Array.Copy(BitConverter.GetBytes(xlsFontIndex), 0, this.data, offset, 2);
                offset += 2;
            }
        }
        /// <summary>
		/// Finds the position in sheets.Fonts of the font with the given font index.
        /// </summary>
        private int FindFontIndexInSheets(int index, WorksheetCollection sheets)
        {
            // Returns the first matching position, or -1 when no font has that index.
            for (int i = 0; i < sheets.Fonts.Count; i++)
            {
                Font f = sheets.Fonts[i];
                if (index == f.FontIndex)
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
