/// <summary>
/// Builds a drawing shape's text-object record: the constructor sets tag 438 and an 18-byte
/// payload, and BuildTextRuns fills alignment, orientation and lock bits, grows the payload when
/// the shape carries extra bytes, and returns the font runs covering the text. Each run is a
/// CellPoint holding a start position and a font index, and the list ends with an entry at
/// textLength. The number of runs times 8 is written into the payload as the run data size; empty
/// text instead writes a zero size and returns null.
/// </summary>
internal sealed class ShapeTextWriter : TaggedBlock
{
    /// <summary>
    /// Byte 1 starts as 2; BuildTextRuns sets it to 0 when the text is not locked.
    /// </summary>
    internal ShapeTextWriter()
    {
        this.SetTag((short)438);
        this.SetSize((short)18);
        this.Data = new byte[18];
        this.Data[1] = 2;
    }

    internal System.Collections.ArrayList BuildTextRuns(Aspose.Cells.Drawing.Shape shape, Aspose.Cells.Drawing.Texts.FontSettingCollection fonts, int defaultFontIndex, ushort textLength)
    {
        Aspose.Cells.Drawing.Texts.ShapeTextAlignment alignment = fonts.TextAlignment;
        bool hasExtraData = false;
        // Only the listed drawing types write the cehk bytes; other types keep the base payload
        // size.
        if (shape.cehk != null)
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
                    hasExtraData = true;
                    break;
                default:
                    break;
            }
        }
        if (hasExtraData)
        {
            // The extra block is 6 bytes plus the cehk data, rounded up to even: 5 data bytes give
            // 11, padded to 12, so an 18-byte payload grows to 30.
            int extraLength = 6 + shape.cehk.Length;
            bool needsPadding = extraLength % 2 != 0;
            if (needsPadding)
            {
                extraLength++;
            }
            this.SetSize((short)(this.GetSize() + (short)extraLength));
            // Reallocating discards what was written before, so byte 1 is set to 2 again. Bytes
            // 16-17 receive the extra length, 18-19 the data length, 20-23 a fixed constant and 24
            // onward the data.
            this.Data = new byte[(int)this.GetSize()];
            this.Data[1] = 2;
            System.Array.Copy(System.BitConverter.GetBytes((ushort)extraLength), 0, this.Data, 16, 2);
            System.Array.Copy(System.BitConverter.GetBytes((ushort)shape.cehk.Length), 0, this.Data, 18, 2);
            System.Array.Copy(System.BitConverter.GetBytes(174200844), 0, this.Data, 20, 4);
            System.Array.Copy(shape.cehk, 0, this.Data, 24, shape.cehk.Length);
            if (needsPadding)
            {
                // The padding byte is written as zero.
                this.Data[this.Data.Length - 1] = 0;
            }
        }
        // Byte 0 collects horizontal alignment in bits 1-3 and vertical alignment in bits 4-6,
        // with Left (2) and Top (16) for unlisted values; Center with Bottom gives 4 | 48 = 52.
        this.Data[4] = fonts.ceqi;
        Aspose.Cells.TextAlignmentType textAlignmentType = shape.TextBody.cerk();
        switch (textAlignmentType)
        {
            case Aspose.Cells.TextAlignmentType.Left:
                this.Data[0] |= 2;
                break;
            case Aspose.Cells.TextAlignmentType.Center:
                this.Data[0] |= 4;
                break;
            case Aspose.Cells.TextAlignmentType.Right:
                this.Data[0] |= 6;
                break;
            case Aspose.Cells.TextAlignmentType.Justify:
                this.Data[0] |= 8;
                break;
            case Aspose.Cells.TextAlignmentType.Distributed:
                this.Data[0] |= 14;
                break;
            default:
                this.Data[0] |= 2;
                break;
        }
        textAlignmentType = alignment.cesw();
        switch (textAlignmentType)
        {
            case Aspose.Cells.TextAlignmentType.Top:
                this.Data[0] |= 16;
                break;
            case Aspose.Cells.TextAlignmentType.Center:
                this.Data[0] |= 32;
                break;
            case Aspose.Cells.TextAlignmentType.Bottom:
                this.Data[0] |= 48;
                break;
            case Aspose.Cells.TextAlignmentType.Justify:
                this.Data[0] |= 64;
                break;
            case Aspose.Cells.TextAlignmentType.Distributed:
                this.Data[0] |= 112;
                break;
            default:
                this.Data[0] |= 16;
                break;
        }
        // Byte 2 stays 0 for orientations not listed.
        switch (alignment.cesx())
        {
            case Aspose.Cells.TextOrientationType.ClockWise:
                this.Data[2] = 3;
                break;
            case Aspose.Cells.TextOrientationType.CounterClockWise:
                this.Data[2] = 2;
                break;
            case Aspose.Cells.TextOrientationType.TopToBottom:
                this.Data[2] = 1;
                break;
        }
        if (!alignment.IsLockedText)
        {
            this.Data[1] = 0;
        }
        if (textLength == 0)
        {
            // The length goes to bytes 10-11, the first two bytes of a zero go to 12-13, and the
            // first two bytes of the default font index go to 14-15.
            System.Array.Copy(System.BitConverter.GetBytes(textLength), 0, this.Data, 10, 2);
            System.Array.Copy(System.BitConverter.GetBytes(0), 0, this.Data, 12, 2);
            System.Array.Copy(System.BitConverter.GetBytes(defaultFontIndex), 0, this.Data, 14, 2);
            return null;
        }
        System.Collections.ArrayList runs = new System.Collections.ArrayList();
        // Settings are walked in order while position tracks where the last one ended. A setting
        // that starts later adds a default-font gap run, and one that starts earlier is skipped if
        // it ends by position, otherwise it adds a default run at position. Example: length 10
        // with one setting at 2 of length 3 gives (0,default), (2,font), (5,default),
        // (10,default).
        System.Collections.ArrayList fontSettings = fonts.ceqr(shape);
        if (fontSettings != null && fontSettings.Count != 0)
        {
            int position = 0;
            foreach (Aspose.Cells.FontSetting fontSetting in fontSettings)
            {
                if (fontSetting.StartIndex < position)
                {
                    if (fontSetting.StartIndex + fontSetting.Length <= position)
                    {
                        continue;
                    }
                    CellPoint item = default(CellPoint);
                    item.bolb = position;
                    item.bolc = defaultFontIndex;
                    runs.Add(item);
                }
                else
                {
                    if (fontSetting.StartIndex > position)
                    {
                        CellPoint gap = default(CellPoint);
                        gap.bolb = position;
                        gap.bolc = defaultFontIndex;
                        runs.Add(gap);
                    }
                    CellPoint item = default(CellPoint);
                    item.bolb = fontSetting.StartIndex;
                    // A setting with no cfgf() value gets the default index; otherwise the index
                    // comes from its Font's cfev().
                    if (fontSetting.cfgf() == null)
                    {
                        item.bolc = defaultFontIndex;
                    }
                    else
                    {
                        item.bolc = fontSetting.Font.cfev();
                    }
                    runs.Add(item);
                }
                position = fontSetting.StartIndex + fontSetting.Length;
            }
            if (position < textLength)
            {
                CellPoint item = default(CellPoint);
                item.bolb = position;
                item.bolc = defaultFontIndex;
                runs.Add(item);
            }
            // The closing entry at textLength always uses the default font, so this branch yields
            // at least two entries.
            CellPoint lastItem = default(CellPoint);
            lastItem.bolb = textLength;
            lastItem.bolc = defaultFontIndex;
            runs.Add(lastItem);
        }
        else
        {
            // With no settings the text is one default run from 0, closed by the entry at
            // textLength.
            CellPoint item = default(CellPoint);
            item.bolb = 0;
            item.bolc = defaultFontIndex;
            runs.Add(item);
            item = default(CellPoint);
            item.bolb = textLength;
            item.bolc = defaultFontIndex;
            runs.Add(item);
        }
        System.Array.Copy(System.BitConverter.GetBytes(textLength), 0, this.Data, 10, 2);
        // Bytes 12-13 receive 8 bytes per run entry; bytes 14-15 are not written on this path.
        System.Array.Copy(System.BitConverter.GetBytes(runs.Count * 8), 0, this.Data, 12, 2);
        return runs;
    }
}
