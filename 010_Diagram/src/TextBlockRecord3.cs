/// <summary>
/// Reads a shape's text-block values from a fixed byte layout. OnReadValues fills the four margins,
/// vertical alignment and text background, then sets the default tab stop to a constant. OnEndRead
/// then resolves each cell's unit formula against an inherited text block, guided by a flag byte at
/// offset 39. The inherited block is the master shape's own non-default block if there is one.
/// Otherwise it is the first non-default block along a text-style chain, starting from the master,
/// the parent shape or the default shape, in that order of preference.
/// </summary>
internal sealed class TextBlockRecord3 : FormulaRecordReader {
    private Aspose.Diagram.TextBlock textBlock;
    private byte[] data;
    public TextBlockRecord3(DocumentContext2 context, Aspose.Diagram.TextBlock block, byte[] bytes)
        : base(context, bytes, block.GetFormulaCells(), 40) {
        textBlock = block;
        data = bytes;
    }
    protected override void OnEndRead() {
        // Byte 39 holds one bit per cell: 1 left, 2 right, 4 top, 8 bottom, 16 vertical align, 32
        // text background. Each bit is passed with cell index 0 to 5.
        int mask = data[39];
        Aspose.Diagram.TextBlock inherited = GetInheritedTextBlock();
        // When no inherited block is found, null is passed as the inherited formula for every
        // cell.
        ResolveUnitFormula(textBlock.LeftMargin.Ufe, (inherited != null) ? inherited.LeftMargin.Ufe : null, 0, mask, 1);
        ResolveUnitFormula(textBlock.RightMargin.Ufe, (inherited != null) ? inherited.RightMargin.Ufe : null, 1, mask, 2);
        ResolveUnitFormula(textBlock.TopMargin.Ufe, (inherited != null) ? inherited.TopMargin.Ufe : null, 2, mask, 4);
        ResolveUnitFormula(textBlock.BottomMargin.Ufe, (inherited != null) ? inherited.BottomMargin.Ufe : null, 3, mask, 8);
        ResolveUnitFormula(textBlock.VerticalAlign.Ufe, (inherited != null) ? inherited.VerticalAlign.Ufe : null, 4, mask, 16);
        ResolveUnitFormula(textBlock.TextBkgnd.Ufe, (inherited != null) ? inherited.TextBkgnd.Ufe : null, 5, mask, 32);
    }
    protected override void OnReadValues() {
        ReadLeftMargin();
        ReadRightMargin();
        ReadTopMargin();
        ReadBottomMargin();
        ReadVerticalAlign();
        ReadTextBackground();
        // The default tab stop is set to a fixed constant, not read from the data.
        textBlock.DefaultTabStop.Value = 0.5905511811023622;
    }
    /// <summary>
    /// A master whose own TextBlock is null or default falls back to its text-style chain. With no
    /// master, the parent's style chain is used, then the default shape's, and the result is null
    /// if none of them exists.
    /// </summary>
    private Aspose.Diagram.TextBlock GetInheritedTextBlock() {
        Aspose.Diagram.TextBlock result = null;
        if (GetMasterShape() != null) {
            result = (((GetMasterShape().TextBlock != null) && !GetMasterShape().TextBlock.IsDefault()) ? GetMasterShape().TextBlock : FindStyleTextBlock(GetMasterShape().TextStyle));
        } else if (GetShapeState().GetParentShape() != null) {
            result = FindStyleTextBlock(GetShapeState().GetParentShape().TextStyle);
        } else if (GetShapeState().GetDefaultShape() != null) {
            result = FindStyleTextBlock(GetShapeState().GetDefaultShape().TextStyle);
        }
        return result;
    }
    /// <summary>
    /// Follows TextStyle links and stops at the first non-default block. If every block is default,
    /// the last one visited is returned; the result is null only when style itself is null.
    /// </summary>
    private Aspose.Diagram.TextBlock FindStyleTextBlock(Aspose.Diagram.StyleSheet style) {
        Aspose.Diagram.TextBlock result = null;
        for (Aspose.Diagram.StyleSheet styleSheet = style; styleSheet != null; styleSheet = styleSheet.TextStyle) {
            result = styleSheet.TextBlock;
            if (!result.IsDefault()) {
                break;
            }
        }
        return result;
    }
    /// <summary>
    /// Each margin reads its unit formula cell and then its value from consecutive indices, nine
    /// apart per margin: 0/1, 9/10, 18/19 and 27/28.
    /// </summary>
    private void ReadLeftMargin() {
        ReadValue(textBlock.LeftMargin.Ufe, 0);
        ReadValue(textBlock.LeftMargin, 1);
    }
    private void ReadRightMargin() {
        ReadValue(textBlock.RightMargin.Ufe, 9);
        ReadValue(textBlock.RightMargin, 10);
    }
    private void ReadTopMargin() {
        ReadValue(textBlock.TopMargin.Ufe, 18);
        ReadValue(textBlock.TopMargin, 19);
    }
    private void ReadBottomMargin() {
        ReadValue(textBlock.BottomMargin.Ufe, 27);
        ReadValue(textBlock.BottomMargin, 28);
    }
    private void ReadVerticalAlign() {
        // The raw byte at offset 36 is cast straight to the enum.
        textBlock.VerticalAlign.Value = (Aspose.Diagram.VerticalAlignValue)data[36];
    }
    private void ReadTextBackground() {
        // Byte 37 is converted to its invariant string form.
        textBlock.TextBkgnd.Value = DataConversionHelper.ByteToInvariantString(data[37]);
    }
}
