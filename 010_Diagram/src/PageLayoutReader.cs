/*
 * Loads page layout cells from a binary block into a PageLayout in two passes. The read pass
 * decodes each cell from fixed offsets of data: single bits of byte 0 for five BOOL cells, single
 * bytes cast to enums, and ReadValue for wider values, some preceded by a byte read into the
 * cell's Ufe. OnEndRead then reads a 32-bit flag word at offset 138 and calls ResolveUnitFormula
 * once per cell with that cell's bit. Each call also gets the matching formula from a layout found
 * through the shape's style chain, when there is one.
 */
using System;

sealed class PageLayoutReader : FormulaRecordReader
{
    Aspose.Diagram.PageLayout layout;
    byte[] data;

    /// <summary>
    /// The base gets the block data, pageLayout.aeqm() and 144, while data keeps segment.GetData()
    /// for the read helpers.
    /// </summary>
    public PageLayoutReader(DocumentContext2 context, Aspose.Diagram.PageLayout pageLayout, BlockSegment segment)
        : base(context, segment.GetData(), pageLayout.aeqm(), 144)
    {
        this.layout = pageLayout;
        this.data = segment.GetData();
    }

    /// <summary>
    /// Bit i of the flag word belongs to cell index i: indices 0–4 run from ResizePage to
    /// AvoidPageBreaks, and 8–30 from PlaceStyle to PageShapeSplit. Bits 5–7 and 31 are never
    /// tested. Each call passes this layout's Ufe, the inherited Ufe or null, the index, the whole
    /// flag word and the one-bit mask. Example: bit 9 set pairs with RouteStyle.
    /// </summary>
    override protected void OnEndRead()
    {
        // Attribute IX_ResizePage
        // Attribute IX_EnableGrid
        // Attribute IX_DynamicsOff
        // Attribute IX_CtrlAsInput
        // Attribute IX_AvoidPageBreaks
        // Attribute IX_PlaceStyle
        // Attribute IX_RouteStyle
        // Attribute IX_PlaceDepth
        // Attribute IX_PlowCode
        // Attribute IX_LineJumpCode
        // Attribute IX_LineJumpStyle
        // Attribute IX_PageLineJumpDirX
        // Attribute IX_PageLineJumpDirY
        // Attribute IX_LineToNodeX
        // Attribute IX_LineToNodeY
        // Attribute IX_BlockSizeX
        // Attribute IX_BlockSizeY
        // Attribute IX_AvenueSizeX
        // Attribute IX_AvenueSizeY
        // Attribute IX_LineToLineX
        // Attribute IX_LineToLineY
        // Attribute IX_LineJumpFactorX
        // Attribute IX_LineJumpFactorY
        // Attribute IX_LineAdjustFrom
        // Attribute IX_LineAdjustTo
        // Attribute IX_PlaceFlip
        // Attribute IX_LineRouteExt
        // Attribute IX_PageShapeSplit
        int flags = BinaryConverter.ReadInt32(data, 138);
        // Looked up once and shared by all 28 calls; it is null when neither style source yields a
        // layout.
        Aspose.Diagram.PageLayout inherited = this.GetInheritedLayout();

        // Attribute IX_ResizePage
        this.ResolveUnitFormula(layout.ResizePage.Ufe, inherited == null ? null : inherited.ResizePage.Ufe, 0, flags, 1 << 0);
        // Attribute IX_EnableGrid
        this.ResolveUnitFormula(layout.EnableGrid.Ufe, inherited == null ? null : inherited.EnableGrid.Ufe, 1, flags, 1 << 1);
        // Attribute IX_DynamicsOff
        this.ResolveUnitFormula(layout.DynamicsOff.Ufe, inherited == null ? null : inherited.DynamicsOff.Ufe, 2, flags, 1 << 2);
        // Attribute IX_CtrlAsInput
        this.ResolveUnitFormula(layout.CtrlAsInput.Ufe, inherited == null ? null : inherited.CtrlAsInput.Ufe, 3, flags, 1 << 3);
        // Attribute IX_AvoidPageBreaks
        this.ResolveUnitFormula(layout.AvoidPageBreaks.Ufe, inherited == null ? null : inherited.AvoidPageBreaks.Ufe, 4, flags, 1 << 4);
        // Attribute IX_PlaceStyle
        this.ResolveUnitFormula(layout.PlaceStyle.Ufe, inherited == null ? null : inherited.PlaceStyle.Ufe, 8, flags, 1 << 8);
        // Attribute IX_RouteStyle
        this.ResolveUnitFormula(layout.RouteStyle.Ufe, inherited == null ? null : inherited.RouteStyle.Ufe, 9, flags, 1 << 9);
        // Attribute IX_PlaceDepth
        this.ResolveUnitFormula(layout.PlaceDepth.Ufe, inherited == null ? null : inherited.PlaceDepth.Ufe, 10, flags, 1 << 10);
        // Attribute IX_PlowCode
        this.ResolveUnitFormula(layout.PlowCode.Ufe, inherited == null ? null : inherited.PlowCode.Ufe, 11, flags, 1 << 11);
        // Attribute IX_LineJumpCode
        this.ResolveUnitFormula(layout.LineJumpCode.Ufe, inherited == null ? null : inherited.LineJumpCode.Ufe, 12, flags, 1 << 12);
        // Attribute IX_LineJumpStyle
        this.ResolveUnitFormula(layout.LineJumpStyle.Ufe, inherited == null ? null : inherited.LineJumpStyle.Ufe, 13, flags, 1 << 13);
        // Attribute IX_PageLineJumpDirX
        this.ResolveUnitFormula(layout.PageLineJumpDirX.Ufe, inherited == null ? null : inherited.PageLineJumpDirX.Ufe, 14, flags, 1 << 14);
        // Attribute IX_PageLineJumpDirY
        this.ResolveUnitFormula(layout.PageLineJumpDirY.Ufe, inherited == null ? null : inherited.PageLineJumpDirY.Ufe, 15, flags, 1 << 15);
        // Attribute IX_LineToNodeX
        this.ResolveUnitFormula(layout.LineToNodeX.Ufe, inherited == null ? null : inherited.LineToNodeX.Ufe, 16, flags, 1 << 16);
        // Attribute IX_LineToNodeY
        this.ResolveUnitFormula(layout.LineToNodeY.Ufe, inherited == null ? null : inherited.LineToNodeY.Ufe, 17, flags, 1 << 17);
        // Attribute IX_BlockSizeX
        this.ResolveUnitFormula(layout.BlockSizeX.Ufe, inherited == null ? null : inherited.BlockSizeX.Ufe, 18, flags, 1 << 18);
        // Attribute IX_BlockSizeY
        this.ResolveUnitFormula(layout.BlockSizeY.Ufe, inherited == null ? null : inherited.BlockSizeY.Ufe, 19, flags, 1 << 19);
        // Attribute IX_AvenueSizeX
        this.ResolveUnitFormula(layout.AvenueSizeX.Ufe, inherited == null ? null : inherited.AvenueSizeX.Ufe, 20, flags, 1 << 20);
        // Attribute IX_AvenueSizeY
        this.ResolveUnitFormula(layout.AvenueSizeY.Ufe, inherited == null ? null : inherited.AvenueSizeY.Ufe, 21, flags, 1 << 21);
        // Attribute IX_LineToLineX
        this.ResolveUnitFormula(layout.LineToLineX.Ufe, inherited == null ? null : inherited.LineToLineX.Ufe, 22, flags, 1 << 22);
        // Attribute IX_LineToLineY
        this.ResolveUnitFormula(layout.LineToLineY.Ufe, inherited == null ? null : inherited.LineToLineY.Ufe, 23, flags, 1 << 23);
        // Attribute IX_LineJumpFactorX
        this.ResolveUnitFormula(layout.LineJumpFactorX.Ufe, inherited == null ? null : inherited.LineJumpFactorX.Ufe, 24, flags, 1 << 24);
        // Attribute IX_LineJumpFactorY
        this.ResolveUnitFormula(layout.LineJumpFactorY.Ufe, inherited == null ? null : inherited.LineJumpFactorY.Ufe, 25, flags, 1 << 25);
        // Attribute IX_LineAdjustFrom
        this.ResolveUnitFormula(layout.LineAdjustFrom.Ufe, inherited == null ? null : inherited.LineAdjustFrom.Ufe, 26, flags, 1 << 26);
        // Attribute IX_LineAdjustTo
        this.ResolveUnitFormula(layout.LineAdjustTo.Ufe, inherited == null ? null : inherited.LineAdjustTo.Ufe, 27, flags, 1 << 27);
        // Attribute IX_PlaceFlip
        this.ResolveUnitFormula(layout.PlaceFlip.Ufe, inherited == null ? null : inherited.PlaceFlip.Ufe, 28, flags, 1 << 28);
        // Attribute IX_LineRouteExt
        this.ResolveUnitFormula(layout.LineRouteExt.Ufe, inherited == null ? null : inherited.LineRouteExt.Ufe, 29, flags, 1 << 29);
        // Attribute IX_PageShapeSplit
        this.ResolveUnitFormula(layout.PageShapeSplit.Ufe, inherited == null ? null : inherited.PageShapeSplit.Ufe, 30, flags, 1 << 30);
    }

    /// <summary>
    /// Fills every cell from data. Each shown reader uses its own fixed offsets, and
    /// AvoidPageBreaks is read last even though its bit sits in byte 0 with the first four.
    /// </summary>
    override protected void __n7fb7938691605ba2e77dbec2()
    {
        // Attribute IX_ResizePage
        this.ReadResizePage();
        // Attribute IX_EnableGrid
        this.ReadEnableGrid();
        // Attribute IX_DynamicsOff
        this.ReadDynamicsOff();
        // Attribute IX_CtrlAsInput
        this.ReadCtrlAsInput();
        // Attribute IX_PlaceStyle
        this.ReadPlaceStyle();
        // Attribute IX_RouteStyle
        this.ReadRouteStyle();
        // Attribute IX_PlaceDepth
        this.ReadPlaceDepth();
        // Attribute IX_PlowCode
        this.ReadPlowCode();
        // Attribute IX_LineJumpCode
        this.ReadLineJumpCode();
        // Attribute IX_LineJumpStyle
        this.ReadLineJumpStyle();
        // Attribute IX_PageLineJumpDirX
        this.ReadPageLineJumpDirX();
        // Attribute IX_PageLineJumpDirY
        this.ReadPageLineJumpDirY();
        // Attribute IX_LineToNodeX
        this.ReadLineToNodeX();
        // Attribute IX_LineToNodeY
        this.ReadLineToNodeY();
        // Attribute IX_BlockSizeX
        this.ReadBlockSizeX();
        // Attribute IX_BlockSizeY
        this.ReadBlockSizeY();
        // Attribute IX_AvenueSizeX
        this.ReadAvenueSizeX();
        // Attribute IX_AvenueSizeY
        this.ReadAvenueSizeY();
        // Attribute IX_LineToLineX
        this.ReadLineToLineX();
        // Attribute IX_LineToLineY
        this.ReadLineToLineY();
        // Attribute IX_LineJumpFactorX
        this.ReadLineJumpFactorX();
        // Attribute IX_LineJumpFactorY
        this.ReadLineJumpFactorY();
        // Attribute IX_LineAdjustFrom
        this.ReadLineAdjustFrom();
        // Attribute IX_LineAdjustTo
        this.ReadLineAdjustTo();
        // Attribute IX_PlaceFlip
        this.ReadPlaceFlip();
        // Attribute IX_LineRouteExt
        this.ReadLineRouteExt();
        // Attribute IX_PageShapeSplit
        this.ReadPageShapeSplit();
        // Attribute IX_AvoidPageBreaks
        this.ReadAvoidPageBreaks();
    }

    /// <summary>
    /// Uses the style from wae() when it is non-null and falls back to wad() otherwise. Either way
    /// the search starts at that style's FillStyle, not at the style itself.
    /// </summary>
    Aspose.Diagram.PageLayout GetInheritedLayout()
    {
        Aspose.Diagram.PageLayout inherited = null;

        if (this.GetShapeState().wae() != null)
        {
            inherited = this.FindLayout(this.GetShapeState().wae().FillStyle);
        }
        else if (this.GetShapeState().wad() != null)
        {
            inherited = this.FindLayout(this.GetShapeState().wad().FillStyle);
        }

        return inherited;
    }

    /// <summary>
    /// Walks the FillStyle chain and stops at the first style whose PageLayout reports aeqo()
    /// false. If every layout reports true, the last one visited is returned, and a null start
    /// returns null. Each PageLayout on the chain is dereferenced, so none may be null.
    /// </summary>
    Aspose.Diagram.PageLayout FindLayout(Aspose.Diagram.StyleSheet style)
    {
        Aspose.Diagram.PageLayout found = null;
        while (style != null)
        {
            found = style.PageLayout;
            if (!found.aeqo())
            {
                break;
            }
            style = style.FillStyle;
        }
        return found;
    }


    // Attribute IX_ResizePage
    void ReadResizePage()
    {
        // Example: data[0] = 0x05 sets bits 0 and 2, making ResizePage and DynamicsOff True and
        // EnableGrid and CtrlAsInput False.
        int flags = this.data[0];
        this.layout.ResizePage.Value = ((flags & 1 << 0) == 0) ? Aspose.Diagram.BOOL.False : Aspose.Diagram.BOOL.True;
    }

    // Attribute IX_EnableGrid
    void ReadEnableGrid()
    {
        int flags = this.data[0];
        this.layout.EnableGrid.Value = ((flags & 1 << 1) == 0) ? Aspose.Diagram.BOOL.False : Aspose.Diagram.BOOL.True;
    }

    // Attribute IX_DynamicsOff
    void ReadDynamicsOff()
    {
        int flags = this.data[0];
        this.layout.DynamicsOff.Value = ((flags & 1 << 2) == 0) ? Aspose.Diagram.BOOL.False : Aspose.Diagram.BOOL.True;
    }

    // Attribute IX_CtrlAsInput
    void ReadCtrlAsInput()
    {
        int flags = this.data[0];
        this.layout.CtrlAsInput.Value = ((flags & 1 << 3) == 0) ? Aspose.Diagram.BOOL.False : Aspose.Diagram.BOOL.True;
    }

    // Attribute IX_PlaceStyle
    void ReadPlaceStyle()
    {
        // Bytes 1, 2, 3 and 5–8 are cast straight to enums with no range check, so an unlisted
        // byte yields an undefined enum value.
        this.layout.PlaceStyle.Value = (Aspose.Diagram.PlaceStyleValue)this.data[1];
    }

    // Attribute IX_RouteStyle
    void ReadRouteStyle()
    {
        this.layout.RouteStyle.Value = (Aspose.Diagram.RouteStyleValue)this.data[2];
    }

    // Attribute IX_PlaceDepth
    void ReadPlaceDepth()
    {
        this.layout.PlaceDepth.Value = (Aspose.Diagram.PlaceDepthValue)this.data[3];
    }

    // Attribute IX_PlowCode
    void ReadPlowCode()
    {
        // PlowCode at byte 4 goes through ReadValue instead of a direct cast, and LineJumpCode
        // follows at byte 5.
        this.ReadValue(this.layout.PlowCode, 4);
    }

    // Attribute IX_LineJumpCode
    void ReadLineJumpCode()
    {
        this.layout.LineJumpCode.Value = (Aspose.Diagram.LineJumpCodeValue)this.data[5];
    }

    // Attribute IX_LineJumpStyle
    void ReadLineJumpStyle()
    {
        this.layout.LineJumpStyle.Value = (Aspose.Diagram.LineJumpStyleValue)this.data[6];
    }

    // Attribute IX_PageLineJumpDirX
    void ReadPageLineJumpDirX()
    {
        this.layout.PageLineJumpDirX.Value = (Aspose.Diagram.PageLineJumpDirXValue)this.data[7];
    }

    // Attribute IX_PageLineJumpDirY
    void ReadPageLineJumpDirY()
    {
        this.layout.PageLineJumpDirY.Value = (Aspose.Diagram.PageLineJumpDirYValue)this.data[8];
    }

    // Attribute IX_LineToNodeX
    void ReadLineToNodeX()
    {
        // The Ufe byte comes right before its value. These pairs sit at 9/10, 18/19 and onward up
        // to 72/73, nine bytes apart, which leaves eight bytes for each value.
        this.ReadValue(this.layout.LineToNodeX.Ufe, 9);
        this.ReadValue(this.layout.LineToNodeX, 10);
    }

    // Attribute IX_LineToNodeY
    void ReadLineToNodeY()
    {
        this.ReadValue(this.layout.LineToNodeY.Ufe, 18);
        this.ReadValue(this.layout.LineToNodeY, 19);
    }

    // Attribute IX_BlockSizeX
    void ReadBlockSizeX()
    {
        this.ReadValue(this.layout.BlockSizeX.Ufe, 27);
        this.ReadValue(this.layout.BlockSizeX, 28);
    }

    // Attribute IX_BlockSizeY
    void ReadBlockSizeY()
    {
        this.ReadValue(this.layout.BlockSizeY.Ufe, 36);
        this.ReadValue(this.layout.BlockSizeY, 37);
    }

    // Attribute IX_AvenueSizeX
    void ReadAvenueSizeX()
    {
        this.ReadValue(this.layout.AvenueSizeX.Ufe, 45);
        this.ReadValue(this.layout.AvenueSizeX, 46);
    }

    // Attribute IX_AvenueSizeY
    void ReadAvenueSizeY()
    {
        this.ReadValue(this.layout.AvenueSizeY.Ufe, 54);
        this.ReadValue(this.layout.AvenueSizeY, 55);
    }

    // Attribute IX_LineToLineX
    void ReadLineToLineX()
    {
        this.ReadValue(this.layout.LineToLineX.Ufe, 63);
        this.ReadValue(this.layout.LineToLineX, 64);
    }

    // Attribute IX_LineToLineY
    void ReadLineToLineY()
    {
        this.ReadValue(this.layout.LineToLineY.Ufe, 72);
        this.ReadValue(this.layout.LineToLineY, 73);
    }

    // Attribute IX_LineJumpFactorX
    void ReadLineJumpFactorX()
    {
        // The jump factors have no Ufe byte; their values start at 81 and 89, eight bytes apart.
        this.ReadValue(this.layout.LineJumpFactorX, 81);
    }

    // Attribute IX_LineJumpFactorY
    void ReadLineJumpFactorY()
    {
        this.ReadValue(this.layout.LineJumpFactorY, 89);
    }

    // Attribute IX_LineAdjustFrom
    void ReadLineAdjustFrom()
    {
        // Bytes 97–100 are four more single-byte enum codes.
        this.layout.LineAdjustFrom.Value = (Aspose.Diagram.LineAdjustFromValue)this.data[97];
    }

    // Attribute IX_LineAdjustTo
    void ReadLineAdjustTo()
    {
        this.layout.LineAdjustTo.Value = (Aspose.Diagram.LineAdjustToValue)this.data[98];
    }

    // Attribute IX_PlaceFlip
    void ReadPlaceFlip()
    {
        this.layout.PlaceFlip.Value = (Aspose.Diagram.PlaceFlipValue)this.data[99];
    }

    // Attribute IX_LineRouteExt
    void ReadLineRouteExt()
    {
        this.layout.LineRouteExt.Value = (Aspose.Diagram.LineRouteExtValue)this.data[100];
    }

    // Attribute IX_PageShapeSplit
    void ReadPageShapeSplit()
    {
        // Offset 101 is the highest byte offset this pass reads.
        this.ReadValue(this.layout.PageShapeSplit, 101);
    }

    // Attribute IX_AvoidPageBreaks
    void ReadAvoidPageBreaks()
    {
        // This is the same byte 0 as the other four flags; bit 4 matches the 1 << 4 mask that
        // OnEndRead uses for this cell.
        int flags = this.data[0];
        this.layout.AvoidPageBreaks.Value = ((flags & 1 << 4) == 0) ? Aspose.Diagram.BOOL.False : Aspose.Diagram.BOOL.True;
    }
}
