/// <summary>
/// Reads one line row from a raw buffer into the line's X, Y, A and B cells. It then links each
/// cell's formula with the same cell of the master shape's line when one exists.
/// </summary>
internal sealed class InfiniteLineRecord : FormulaRecordReader
{
    private Aspose.Diagram.InfiniteLine line;
    private byte[] buffer;
    private Aspose.Diagram.Geom geomRef;

    public InfiniteLineRecord(DocumentContext2 unit, Aspose.Diagram.Geom ioGeom, Aspose.Diagram.InfiniteLine rawInfiniteLine, BlockSegment rawData)
        : base(unit, rawData.GetData(), rawInfiniteLine.__nb8570371d9e171c0af5c0cd1(), 38)
    {
        this.geomRef = ioGeom;
        this.line = rawInfiniteLine;
        // The buffer is kept so OnEndRead can read the flag byte after the cell values.
        this.buffer = rawData.GetData();
    }
    /// <summary>
    /// Same as the first constructor, but takes the bytes directly instead of from a BlockSegment.
    /// </summary>
    public InfiniteLineRecord(DocumentContext2 unit, Aspose.Diagram.Geom ioGeom, Aspose.Diagram.InfiniteLine rawInfiniteLine, byte[] srcBuffer)
        : base(unit, srcBuffer, rawInfiniteLine.__nb8570371d9e171c0af5c0cd1(), 38)
    {
        this.geomRef = ioGeom;
        this.line = rawInfiniteLine;
        this.buffer = srcBuffer;
    }


    protected override void OnEndRead()
    {
        // Byte 37 holds one bit per cell: 0x01 for X, 0x02 for Y, 0x04 for A and 0x08 for B, each
        // passed with the cell's index 0 to 3.
        int flag = this.buffer[37];
        // The master line is found through the geometry's IX, then the line's IX. With no master
        // shape, no geometry collection or no match at either step, null is passed for every cell.
        var geom = (null == this.GetMasterShape() || null == this.GetMasterShape().Geoms) ? null : this.GetMasterShape().Geoms.adwn(this.geomRef.IX);
        var infiniteLine = (geom == null) ? null : geom.CoordinateCol.InfiniteLineCol.aecn(this.line.IX);

        ResolveUnitFormula(line.X.Ufe, (infiniteLine == null) ? null : infiniteLine.X.Ufe, 0, flag, 0x01);
        ResolveUnitFormula(line.Y.Ufe, (infiniteLine == null) ? null : infiniteLine.Y.Ufe, 1, flag, 0x02);
        ResolveUnitFormula(line.A.Ufe, (infiniteLine == null) ? null : infiniteLine.A.Ufe, 2, flag, 0x04);
        ResolveUnitFormula(line.B.Ufe, (infiniteLine == null) ? null : infiniteLine.B.Ufe, 3, flag, 0x08);
    }

    /// <summary>
    /// Each cell is read as a formula at one offset and a value at the next, with cells 9 bytes
    /// apart: X at 0/1, Y at 9/10, A at 0x12/0x13, B at 0x1B/0x1C.
    /// </summary>
    protected override void __n7fb7938691605ba2e77dbec2()
    {
        applyX1Value(); //x1
        applyX2Value(); //x2
        applyY1Value(); //y1
        applyY2Value(); //y2
        applyA1Value();
        applyA2Value();
        ReadValue(line.B.Ufe, 0 + 0x01B);
        ReadValue(line.B, 0 + 0x01C);
    }

    private void applyX1Value()
    {
        ReadValue(line.X.Ufe, 0 + 0x000);
    }

    private void applyX2Value()
    {
        ReadValue(line.X, 0 + 0x001);
    }

    private void applyY1Value()
    {
        ReadValue(line.Y.Ufe, 0 + 0x009);
    }

    private void applyY2Value()
    {
        ReadValue(line.Y, 0 + 0x00A);
    }

    private void applyA1Value()
    {
        ReadValue(line.A.Ufe, 0 + 0x012);
    }

    private void applyA2Value()
    {
        ReadValue(line.A, 0 + 0x013);
    }
}
