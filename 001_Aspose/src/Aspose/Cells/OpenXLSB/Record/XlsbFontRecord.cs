/*
 * Serializes a font into a payload of 25 bytes plus two per name character, so Name must not be
 * null.
 */
using Aspose.Cells.Internal;
using System;

namespace Aspose.Cells.OpenXLSB.Record
{
    using Aspose.Cells;
    using System;

    internal class XlsbFontRecord : XlsbRecord
    {
        internal XlsbFontRecord()
        {
            this.identifier = 0x2b;
        }

        internal void SetFont(Font font, Workbook workbook)
        {
            int length = 0x19 + (font.Name.Length * 2);
            this.data = new byte[length];
            // Height and weight are 16-bit values at offsets 0 and 4. The flags word at offset 2
            // takes 2 for italic and 8 for strikeout.
            Array.Copy(BitConverter.GetBytes((ushort) font.FontHeight), 0, this.data, 0, 2);
            int num2 = 0;
            if (font.IsItalic == true)
            {
                num2 |= 2;
            }
            if (font.IsStrikeout == true)
            {
                num2 |= 8;
            }
            Array.Copy(BitConverter.GetBytes((ushort) num2), 0, this.data, 2, 2);
            Array.Copy(BitConverter.GetBytes((ushort) font.Weight), 0, this.data, 4, 2);
            this.data[6] = font.Script;
            this.data[8] = (byte) XlsbUtil.ToFontUnderlineValue(font.Underline);
            this.data[9] = font.Family;
            this.data[10] = (byte) font.Charset;
            // The color is written at offset 12, the scheme byte sits at 20, and the name is
            // written from 21, so a 5-character name needs 25 + 10 = 35 bytes.
            WriteColor(this.data, 12, font.InternalColor, 0x40, workbook);
            this.data[20] = XlsbUtil.SetFontScheme(font.Scheme);
            int startIndex = 0x15;
            startIndex = XlsbHelper.WriteXLWideString(this.data, startIndex, font.Name);
        }
    }
}
