/// <summary>
/// Reads a LineTo row from a 20-byte binary record: X and Y, each with its unit formula. Once the
/// values are read, each unit formula is resolved against the matching row of the master shape.
/// </summary>
internal sealed class LineToRecord : FormulaRecordReader
{
    private Aspose.Diagram.LineTo lineTo;
    private Aspose.Diagram.Geom geom;
    private byte[] data;
    public LineToRecord(DocumentContext2 context, Aspose.Diagram.Geom geometry, Aspose.Diagram.LineTo line, byte[] bytes) : base(context, bytes, line.GetOwnerDocument(), 20)
    {
        geom = geometry;
        lineTo = line;
        data = bytes;
    }
    protected override void OnEndRead()
    {
        int flags = data[19];
        // The master row is found first by the geometry's IX and then by the row's IX. If there is
        // no master shape, no geometries or no matching row, null is passed as the master formula.
        Aspose.Diagram.Geom masterGeom = GetMasterShape() == null || GetMasterShape().Geoms == null ? null : GetMasterShape().Geoms.GetByIndex(geom.IX);
        Aspose.Diagram.LineTo masterLine = masterGeom == null ? null : masterGeom.CoordinateCol.LineToCol.GetByIndex(lineTo.IX);
        ResolveUnitFormula(lineTo.X.Ufe, masterLine == null ? null : masterLine.X.Ufe, 0, flags, 1);
        ResolveUnitFormula(lineTo.Y.Ufe, masterLine == null ? null : masterLine.Y.Ufe, 1, flags, 2);
    }
    protected override void OnReadValues()
    {
        ReadX();
        ReadY();
    }
    /// <summary>
    /// X is read at positions 0 and 1 and Y at 9 and 10, leaving byte 19 for the flags read in
    /// OnEndRead.
    /// </summary>
    private void ReadX()
    {
        ReadValue(lineTo.X.Ufe, 0);
        ReadValue(lineTo.X, 1);
    }
    private void ReadY()
    {
        ReadValue(lineTo.Y.Ufe, 9);
        ReadValue(lineTo.Y, 10);
    }
}
