/// <summary>
/// Reads ruler and grid settings from a binary block, then resolves their formulas against an
/// inherited grid. OnRead takes each density from a single byte cast to its enum, and each origin
/// or spacing as a formula byte followed by a value. OnEndRead reads a 16-bit flag word and passes
/// ResolveUnitFormula four things for each cell: its formula, the inherited counterpart, an index
/// and a bit mask.
/// </summary>
internal sealed class RulerGridRecord : FormulaRecordReader {
    private Aspose.Diagram.RulerGrid rulerGrid;
    private BlockSegment segment;
    private byte[] data;

    public RulerGridRecord(DocumentContext2 context, Aspose.Diagram.RulerGrid grid, BlockSegment block) : base(context, block.GetData(), grid.GetCellFormulas(), 79) {
        rulerGrid = grid;
        segment = block;
        data = block.GetData();
    }

    protected override void OnEndRead() {
        // The flag word sits at offset 77, after all the cell data. Each cell tests its own bit,
        // from 1 for X ruler density up to 2048 for Y grid origin; bits 4 and 8 and indices 2 and
        // 3 are not used here.
        int flags = BinaryConverter.ReadInt16(data, 77);
        Aspose.Diagram.RulerGrid inherited = FindInheritedRulerGrid();

        // When no inherited grid is found, every inherited formula argument is null.
        ResolveUnitFormula(rulerGrid.XRulerDensity.Ufe, inherited == null ? null : inherited.XRulerDensity.Ufe, 0, flags, 1);
        ResolveUnitFormula(rulerGrid.YRulerDensity.Ufe, inherited == null ? null : inherited.YRulerDensity.Ufe, 1, flags, 2);
        ResolveUnitFormula(rulerGrid.XRulerOrigin.Ufe, inherited == null ? null : inherited.XRulerOrigin.Ufe, 4, flags, 16);
        ResolveUnitFormula(rulerGrid.YRulerOrigin.Ufe, inherited == null ? null : inherited.YRulerOrigin.Ufe, 5, flags, 32);
        ResolveUnitFormula(rulerGrid.XGridDensity.Ufe, inherited == null ? null : inherited.XGridDensity.Ufe, 6, flags, 64);
        ResolveUnitFormula(rulerGrid.YGridDensity.Ufe, inherited == null ? null : inherited.YGridDensity.Ufe, 7, flags, 128);
        ResolveUnitFormula(rulerGrid.XGridSpacing.Ufe, inherited == null ? null : inherited.XGridSpacing.Ufe, 8, flags, 256);
        ResolveUnitFormula(rulerGrid.YGridSpacing.Ufe, inherited == null ? null : inherited.YGridSpacing.Ufe, 9, flags, 512);
        ResolveUnitFormula(rulerGrid.XGridOrigin.Ufe, inherited == null ? null : inherited.XGridOrigin.Ufe, 10, flags, 1024);
        ResolveUnitFormula(rulerGrid.YGridOrigin.Ufe, inherited == null ? null : inherited.YGridOrigin.Ufe, 11, flags, 2048);
    }

    protected override void OnRead() {
        ReadXRulerDensity();
        ReadYRulerDensity();
        ReadXRulerOrigin();
        ReadYRulerOrigin();
        ReadXGridDensity();
        ReadYGridDensity();
        ReadXGridSpacing();
        ReadYGridSpacing();
        ReadXGridOrigin();
        ReadYGridOrigin();
    }

    private Aspose.Diagram.RulerGrid FindInheritedRulerGrid() {
        Aspose.Diagram.RulerGrid result = null;

        // The primary sheet's fill style takes precedence. The secondary sheet is consulted only
        // when there is no primary sheet, even if the primary chain yields nothing.
        if (GetShapeState().GetPrimarySheet() != null) {
            result = FindRulerGrid(GetShapeState().GetPrimarySheet().FillStyle);
        }
        else if (GetShapeState().GetSecondarySheet() != null) {
            result = FindRulerGrid(GetShapeState().GetSecondarySheet().FillStyle);
        }

        return result;
    }

    private Aspose.Diagram.RulerGrid FindRulerGrid(Aspose.Diagram.StyleSheet style) {
        Aspose.Diagram.RulerGrid grid = null;

        // Walks the FillStyle chain and stops at the first grid not marked inherited. If every
        // grid is inherited, the last one visited is returned, and a null starting style yields
        // null.
        while (style != null) {
            grid = style.RulerGrid;
            if (!grid.IsInherited()) {
                break;
            }

            style = style.FillStyle;
        }

        return grid;
    }

    private void ReadXRulerDensity() {
        rulerGrid.XRulerDensity.Value = (Aspose.Diagram.RulerDensityValue)data[0];
    }

    private void ReadYRulerDensity() {
        rulerGrid.YRulerDensity.Value = (Aspose.Diagram.RulerDensityValue)data[1];
    }

    private void ReadXRulerOrigin() {
        // The formula is read at offset 20 and the value at the next byte; the other pairs use
        // offsets 29, 40, 49, 58 and 67 in the same way.
        ReadValue(rulerGrid.XRulerOrigin.Ufe, 20);
        ReadValue(rulerGrid.XRulerOrigin, 21);
    }

    private void ReadYRulerOrigin() {
        ReadValue(rulerGrid.YRulerOrigin.Ufe, 29);
        ReadValue(rulerGrid.YRulerOrigin, 30);
    }

    private void ReadXGridDensity() {
        rulerGrid.XGridDensity.Value = (Aspose.Diagram.GridDensityValue)data[38];
    }

    private void ReadYGridDensity() {
        rulerGrid.YGridDensity.Value = (Aspose.Diagram.GridDensityValue)data[39];
    }

    private void ReadXGridSpacing() {
        ReadValue(rulerGrid.XGridSpacing.Ufe, 40);
        ReadValue(rulerGrid.XGridSpacing, 41);
    }

    private void ReadYGridSpacing() {
        ReadValue(rulerGrid.YGridSpacing.Ufe, 49);
        ReadValue(rulerGrid.YGridSpacing, 50);
    }

    private void ReadXGridOrigin() {
        ReadValue(rulerGrid.XGridOrigin.Ufe, 58);
        ReadValue(rulerGrid.XGridOrigin, 59);
    }

    private void ReadYGridOrigin() {
        ReadValue(rulerGrid.YGridOrigin.Ufe, 67);
        ReadValue(rulerGrid.YGridOrigin, 68);
    }
}
