/*
 * Builds the body of a text-object record for a drawing shape and works out the font runs that
 * divide its text. SetTxo may first regrow the 18-byte body to hold the shape's linked-cell bytes.
 * It then packs the alignment, orientation and lock flags into the first bytes. For non-empty text
 * it returns an ArrayList of TextRuns start/font pairs that always ends with a run at textLength.
 * For empty text it returns null.
 */
using System;
using System.Text;
using System.Collections;
using Aspose.Cells.Drawing.Texts;
namespace Aspose.Cells.Record
{
    /// <summary>
    /// TXO记录，存储关于文本对象的数据
    /// 写文本对象信息
    /// </summary>
    internal class TXORecord : BIFFRecord
    {
        /// <summary>
        /// Every body starts at 18 bytes with byte 1 set to 0x02, the value SetTxo clears when the
        /// text is not locked.
        /// </summary>
        internal TXORecord()
        {
            this.Identifier = 0x01B6;
            this.Length = 18;
            data = new byte[18];
            data[1] = 0x02;
        }


        /// <param name="shape">Excel中的形状</param>
        /// <param name="txo">excel的文本对象</param>
        /// <param name="fontIndex">此形状的字体索引</param>
        /// <param name="textLength">此形状的文本长度</param>
        internal ArrayList SetTxo(Aspose.Cells.Drawing.Shape shape, Aspose.Cells.Drawing.Texts.FontSettingCollection txo, int fontIndex, ushort textLength)
        {

            ShapeTextAlignment txa = txo.TextAlignment;

            // linked cell support for following types of shapes(bug#76178)
            bool supportedType = false; //linked cells are supported only for some shapes
            // Linked-cell bytes are added only when the shape has a linked cell and its drawing
            // type is one of the seven listed; for any other type the linked cell is ignored and
            // the body stays 18 bytes.
            if (shape.m_linkedCell != null)
            {
                switch (shape.MsoDrawingType)
                {
                    case Aspose.Cells.Drawing.MsoDrawingType.Line:
                    case Aspose.Cells.Drawing.MsoDrawingType.Rectangle:
                    case Aspose.Cells.Drawing.MsoDrawingType.Oval:
                    case Aspose.Cells.Drawing.MsoDrawingType.Arc:
                    case Aspose.Cells.Drawing.MsoDrawingType.TextBox:
                    case Aspose.Cells.Drawing.MsoDrawingType.Polygon:
                    case Aspose.Cells.Drawing.MsoDrawingType.CellsDrawing:
                        supportedType = true;
                        break;
                }
            }

            if (supportedType)
            {
                // The extra block is 6 header bytes plus the cell bytes, rounded up to even. For
                // example, 7 cell bytes give 13, padded to 14, so Length grows from 18 to 32, the
                // cell fills offsets 24 to 30 and byte 31 is padding.
                int linkedCellDataLength = 6 + shape.m_linkedCell.Length;
                bool isOdd = (linkedCellDataLength % 2) != 0;
                if (isOdd) linkedCellDataLength++;
                Length += (short)(linkedCellDataLength);

                // Reallocating drops everything already in data, so byte 1 is set to 0x02 again;
                // all later writes in this method go to the new array.
                data = new byte[Length];
                data[1] = 0x02;
                // Offset 16 holds the padded block size and offset 18 the raw cell length,
                // followed by a fixed 4-byte value at 20 and the cell bytes from 24.
                Array.Copy(BitConverter.GetBytes((ushort)(linkedCellDataLength)), 0, data, 16, 2);
                Array.Copy(BitConverter.GetBytes((ushort)shape.m_linkedCell.Length), 0, data, 18, 2);
                Array.Copy(BitConverter.GetBytes((int)174200844), 0, data, 20, 4);
                Array.Copy(shape.m_linkedCell, 0, data, 24, shape.m_linkedCell.Length);
                if (isOdd)
                    data[data.Length - 1] = 0;
            }

            // This is written after any reallocation, so it is not lost.
            data[4] = txo.ControlInfo;

            // Horizontal alignment
            switch (shape.TextBody.DisplayTextHorizontalAlignment)
            {
                // Horizontal alignment comes from the shape's text body, not from txo, and is OR'd
                // into bits 1 to 3 of byte 0; any unlisted value is written as Left.
                case TextAlignmentType.Left:
                    data[0] |= 2;
                    break;
                case TextAlignmentType.Center:
                    data[0] |= 4;
                    break;
                case TextAlignmentType.Right:
                    data[0] |= 6;
                    break;
                case TextAlignmentType.Justify:
                    data[0] |= 8;
                    break;
                case TextAlignmentType.Distributed:
                    data[0] |= 14;
                    break;
                default:
                    data[0] |= 2;
                    break;
            }

            //垂直对齐
            switch (txa.TextVerticalAlignment)
            {
                // Vertical alignment is read from txo and fills bits 4 to 6 of the same byte;
                // unlisted values count as Top, so Center plus Center gives 0x24.
                case TextAlignmentType.Top:
                    data[0] |= 0x10;
                    break;
                case TextAlignmentType.Center:
                    data[0] |= 0x20;
                    break;
                case TextAlignmentType.Bottom:
                    data[0] |= 0x30;
                    break;
                case TextAlignmentType.Justify:
                    data[0] |= 0x40;
                    break;
                case TextAlignmentType.Distributed:
                    data[0] |= 0x70;
                    break;
                default:
                    data[0] |= 0x10;
                    break;
            }

            // Any orientation not listed leaves byte 2 unchanged.
            switch (txa.TextOrientationType)
            {
                case TextOrientationType.ClockWise:
                    data[2] = 3;
                    break;
                case TextOrientationType.CounterClockWise:
                    data[2] = 2;
                    break;
                case TextOrientationType.TopToBottom:
                    data[2] = 1;
                    break;
                default:
                    break;
            }

            if (!txa.IsLockedText)
            {
                data[1] = 0;
            }
            /*If TextLength is 0, planattached records wont be followed, so need to set texlength filed to 0*/
            if (textLength == 0)
            {
                // With no text, offsets 10 and 12 get zero, offset 14 gets the default font index,
                // and no run list is returned.
                Array.Copy(BitConverter.GetBytes(textLength), 0, this.data, 10, 2);
                Array.Copy(BitConverter.GetBytes((int)0), 0, this.data, 12, 2);
                Array.Copy(BitConverter.GetBytes((int)fontIndex), 0, this.data, 14, 2);
                return null;
            }
            else
            {
                // endlen marks how far the text is already covered by runs. Gaps before a setting
                // and the tail after the last setting get the default font index.
                ArrayList texts = new ArrayList();
                TextRuns textRuns;
                ArrayList xlsChars = txo.GetXlsCharacters(shape);
                if (xlsChars != null && xlsChars.Count != 0)
                {
                    int endlen = 0;

                    foreach (FontSetting ch in xlsChars)
                    {
                        // A setting that starts inside covered text only adds its part beyond
                        // endlen, and that part gets the default font rather than its own; a
                        // setting wholly inside covered text is skipped. For example, after [0,4)
                        // in font A, a setting [2,7) adds a default run at 4.
                        if (ch.StartIndex < endlen)
                        {
                            if ((ch.StartIndex + ch.Length) > endlen)
                            {
                                textRuns = new TextRuns();
                                textRuns.StartIndex = endlen;
                                textRuns.FontIndex = fontIndex;
                                texts.Add(textRuns);
                                endlen = ch.StartIndex + ch.Length;
                            }
                            continue;
                        }

                        // With textLength 10 and one setting [2,5) in font A, this adds a default
                        // run at 0, and then A is added at 2.
                        if (ch.StartIndex > endlen)
                        {
                            textRuns = new TextRuns();
                            textRuns.StartIndex = endlen;
                            textRuns.FontIndex = fontIndex;
                            texts.Add(textRuns);
                        }

                        textRuns = new TextRuns();
                        textRuns.StartIndex = ch.StartIndex;
                        // A setting with no font of its own falls back to the default index.
                        if (ch.GetInternalFont() == null)
                        {
                            textRuns.FontIndex = fontIndex;
                        }
                        else
                        {
                            textRuns.FontIndex = ch.Font.FontIndex;
                        }
                        texts.Add(textRuns);
                        endlen = ch.StartIndex + ch.Length;
                    }

                    // Continuing the example, a default run at 5 follows, and the closing run at
                    // 10 makes four runs in all.
                    if (endlen < textLength)
                    {
                        textRuns = new TextRuns();
                        textRuns.StartIndex = endlen;
                        textRuns.FontIndex = fontIndex;
                        texts.Add(textRuns);
                    }
                    textRuns = new TextRuns();
                    textRuns.StartIndex = textLength;
                    textRuns.FontIndex = fontIndex;
                    texts.Add(textRuns);
                }
                else    //如果没有设置textrun，默认为0,textlenth
                {
                    // With no character settings there are exactly two runs: one at 0 and the end
                    // run, both with the default font.
                    textRuns = new TextRuns();
                    textRuns.StartIndex = 0;
                    textRuns.FontIndex = fontIndex;
                    texts.Add(textRuns);
                    textRuns = new TextRuns();
                    textRuns.StartIndex = textLength;
                    textRuns.FontIndex = fontIndex;
                    texts.Add(textRuns);
                }

                Array.Copy(BitConverter.GetBytes(textLength), 0, this.data, 10, 2);
                // Offset 12 gets 8 bytes per run, so four runs give 32; only the low two bytes of
                // the int are copied.
                Array.Copy(BitConverter.GetBytes(texts.Count * 8), 0, this.data, 12, 2);

                return texts;

            }
        }

    }
}
