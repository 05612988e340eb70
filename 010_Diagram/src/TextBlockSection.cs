/*
 * Reads a text block's margins, alignment, background, default tab stop, direction and background
 * transparency from fixed byte offsets, then ties the cells to formulas. Each margin and the tab
 * stop read their Ufe at one offset and their value at the next byte. Alignment and direction are
 * single bytes. The background is a palette index, a fixed string or an inline value. OnEndRead
 * does nothing for data under 92 bytes. Otherwise it resolves formulas from a 32-bit flag word at
 * offset 88 and an inherited text block. That block comes from the master shape, or the parent's
 * text style, or the default shape's, in that order.
 */
using Aspose.Diagram;

internal sealed class TextBlockSection : FormulaRecordReader
{
    private TextBlock textBlock;
    private byte[] data;
    public TextBlockSection(DocumentContext2 context, TextBlock textBlock, BlockSegment block) : base(context, block.GetData(), textBlock.GetCells(), 92)
    {
        this.textBlock = textBlock;
        data = block.GetData();
    }

    /// <summary>
    /// Takes raw bytes instead of a block and passes the same 92 to the base.
    /// </summary>
    public TextBlockSection(DocumentContext2 context, TextBlock textBlock, byte[] data) : base(context, data, textBlock.GetCells(), 92)
    {
        this.textBlock = textBlock;
        this.data = data;
    }

    protected override void OnEndRead()
    {
        // Short data skips formula resolution, since the flag word needs bytes 88 to 91.
        if (data.Length < 92)
        {
            return;
        }

        int flags = BinaryConverter.ReadInt32(data, 88);
        TextBlock inherited = FindInheritedTextBlock();
        // Indexes 0 to 6 pair with bits 1 to 64, where the bit is 1 shifted left by the index.
        // Direction uses 10 with 1024 and transparency 11 with 2048. Indexes 7 to 9 are not
        // resolved here.
        ResolveUnitFormula(textBlock.LeftMargin.Ufe, inherited == null ? null : inherited.LeftMargin.Ufe, 0, flags, 1);
        ResolveUnitFormula(textBlock.RightMargin.Ufe, inherited == null ? null : inherited.RightMargin.Ufe, 1, flags, 2);
        ResolveUnitFormula(textBlock.TopMargin.Ufe, inherited == null ? null : inherited.TopMargin.Ufe, 2, flags, 4);
        ResolveUnitFormula(textBlock.BottomMargin.Ufe, inherited == null ? null : inherited.BottomMargin.Ufe, 3, flags, 8);
        ResolveUnitFormula(textBlock.VerticalAlign.Ufe, inherited == null ? null : inherited.VerticalAlign.Ufe, 4, flags, 16);
        ResolveUnitFormula(textBlock.TextBkgnd.Ufe, inherited == null ? null : inherited.TextBkgnd.Ufe, 5, flags, 32);
        ResolveUnitFormula(textBlock.DefaultTabStop.Ufe, inherited == null ? null : inherited.DefaultTabStop.Ufe, 6, flags, 64);
        ResolveUnitFormula(textBlock.TextDirection.Ufe, inherited == null ? null : inherited.TextDirection.Ufe, 10, flags, 1024);
        ResolveUnitFormula(textBlock.TextBkgndTrans.Ufe, inherited == null ? null : inherited.TextBkgndTrans.Ufe, 11, flags, 2048);
    }

    protected override void ReadFields()
    {
        ReadLeftMargin();
        ReadRightMargin();
        ReadTopMargin();
        ReadBottomMargin();
        ReadVerticalAlign();
        ReadTextBackground();
        ReadDefaultTabStop();
        ReadTextDirection();
        ReadTextBackgroundTransparency();
    }

    /// <summary>
    /// A master shape's own non-empty text block wins. Otherwise the search walks the master's text
    /// style chain. With no master, it walks the parent's chain, then the default shape's. The
    /// result is null when there is no such shape.
    /// </summary>
    private TextBlock FindInheritedTextBlock()
    {
        TextBlock result = null;
        if (GetMasterShape() != null)
        {
            if (GetMasterShape().TextBlock == null || GetMasterShape().TextBlock.IsEmpty())
            {
                result = FindTextBlock(GetMasterShape().TextStyle);
            }
            else
            {
                result = GetMasterShape().TextBlock;
            }
        }
        else if (GetShapeState().GetParentShape() != null)
        {
            result = FindTextBlock(GetShapeState().GetParentShape().TextStyle);
        }
        else if (GetShapeState().GetDefaultShape() != null)
        {
            result = FindTextBlock(GetShapeState().GetDefaultShape().TextStyle);
        }

        return result;
    }

    private TextBlock FindTextBlock(StyleSheet style)
    {
        TextBlock result = null;
        // Follows TextStyle links and stops at the first non-empty block. If every block is empty,
        // the last one examined is returned instead of null.
        for (; style != null; style = style.TextStyle)
        {
            result = style.TextBlock;
            if (!result.IsEmpty())
            {
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// Margins sit 9 bytes apart: left at 0, right at 9, top at 18, bottom at 27.
    /// </summary>
    private void ReadLeftMargin()
    {
        ReadValue(textBlock.LeftMargin.Ufe, 0);
        ReadValue(textBlock.LeftMargin, 1);
    }

    private void ReadRightMargin()
    {
        ReadValue(textBlock.RightMargin.Ufe, 9);
        ReadValue(textBlock.RightMargin, 10);
    }

    private void ReadTopMargin()
    {
        ReadValue(textBlock.TopMargin.Ufe, 18);
        ReadValue(textBlock.TopMargin, 19);
    }

    private void ReadBottomMargin()
    {
        ReadValue(textBlock.BottomMargin.Ufe, 27);
        ReadValue(textBlock.BottomMargin, 28);
    }

    private void ReadVerticalAlign()
    {
        textBlock.VerticalAlign.Value = (VerticalAlignValue) data[36];
    }

    private void ReadTextBackground()
    {
        // Indexes 0 to 24 are stored as their decimal string, so byte 3 gives "3". 255 maps to a
        // fixed table string, and any other value is read from offset 38.
        int colorIndex = data[37];
        if (colorIndex <= 24)
        {
            textBlock.TextBkgnd.Value = colorIndex.ToString();
            return;
        }

        if (colorIndex == 255)
        {
            textBlock.TextBkgnd.Value = StringTable.GetString2(-231373275);
            return;
        }

        ReadValue(textBlock.TextBkgnd, 38);
    }

    private void ReadDefaultTabStop()
    {
        ReadValue(textBlock.DefaultTabStop.Ufe, 42);
        ReadValue(textBlock.DefaultTabStop, 43);
    }

    private void ReadTextDirection()
    {
        // Byte 63 is cast directly to the direction enum.
        textBlock.TextDirection.Value = (TextDirectionValue) data[63];
    }

    private void ReadTextBackgroundTransparency()
    {
        // Transparency comes from byte 41 and is normalized by the converter.
        textBlock.TextBkgndTrans.Value = DiagramValueConverter.NormalizeUnsignedByte(data[41]);
    }
}
