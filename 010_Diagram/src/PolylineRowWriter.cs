/// <summary>
/// Reads and writes the cells (<see cref="Aspose.Diagram.PolylineTo.X"/>, <see cref="Aspose.Diagram.PolylineTo.Y"/>, <see cref="Aspose.Diagram.PolylineTo.A"/>) of a
/// <see cref="Aspose.Diagram.PolylineTo"/> row.
/// </summary>
internal sealed class PolylineRowWriter : FormulaRecordReader {

    private Aspose.Diagram.PolylineTo polylineTo;
    private byte[] rowData;
    private Aspose.Diagram.Geom geometry;

    /// <summary>
    /// Keeps the segment's raw bytes in rowData as well as passing them to the base reader, so
    /// OnEndRead can read byte 28.
    /// </summary>
    public PolylineRowWriter(DocumentContext2 parent, Aspose.Diagram.Geom geom, Aspose.Diagram.PolylineTo polyline, BlockSegment segment) : base(parent, segment.GetData(), polyline.__nb8570371d9e171c0af5c0cd1(), 29) {
        geometry = geom;
        polylineTo = polyline;
        rowData = segment.GetData();
    }

    protected override void OnEndRead() {
        int rowType = rowData[28];
        // Finds the master shape's Geom with the same IX, then that Geom's PolylineTo with the
        // same IX. Either step yields null when the master, its Geoms or the match is absent, and
        // each cell's formula is then resolved against a null master formula.
        Aspose.Diagram.Geom geom = this.GetMasterShape() == null || this.GetMasterShape().Geoms == null ? null : this.GetMasterShape().Geoms.adwn(geometry.IX);
        Aspose.Diagram.PolylineTo line = geom == null ? null : geom.CoordinateCol.PolylineToCol.aeuu(polylineTo.IX);
        this.ResolveUnitFormula(polylineTo.X.Ufe, line == null ? null : line.X.Ufe, 0, rowType, 1);
        this.ResolveUnitFormula(polylineTo.Y.Ufe, line == null ? null : line.Y.Ufe, 1, rowType, 2);
        this.ResolveUnitFormula(polylineTo.A.Ufe, line == null ? null : line.A.Ufe, 2, rowType, 4);
        // A non-empty formula text on A is also copied into A's Value.
        if (!string.IsNullOrEmpty(polylineTo.A.Ufe.F))
            polylineTo.A.Value = polylineTo.A.Ufe.F;
    }

    protected override void __n7fb7938691605ba2e77dbec2() {
        this.WriteX();
        this.WriteY();
        this.WriteA();
    }

    private void WriteX() {
        this.ReadValue(this.polylineTo.X.Ufe, 0);
        this.ReadValue(this.polylineTo.X, 1);
    }

    private void WriteY() {
        this.ReadValue(this.polylineTo.Y.Ufe, 9);
        this.ReadValue(this.polylineTo.Y, 10);
    }

    /// <summary>
    /// Any exception while reading A's formula is caught and ignored, so A keeps its earlier state
    /// and the X and Y cells are unaffected.
    /// </summary>
    private void WriteA() {
        try {
            this.ReadValue(this.polylineTo.A.Ufe, 18);
        } catch (System.Exception) {
        }
    }
}
