/*
 * Reads one ellipse row of a geometry section from a 56-byte binary record into an Ellipse and its
 * cell formulas. The read hook reads the six cells X, Y, A, B, C and D in order. Each cell has a
 * 9-byte slot: a formula at the slot start and the value one byte later. OnEndRead then takes the
 * flag byte at offset 55 and the ellipse with the same IX in the master shape's geometry of the
 * same IX. It resolves each cell's formula against the master formula, passing one bit mask per
 * cell.
 */
using Aspose.Diagram;

internal sealed class EllipseRowSection : FormulaRecordReader
{
    private Ellipse ellipse;
    private byte[] data;
    private Geom geom;
    /// <summary>
    /// Takes the record bytes from the segment. GetData is called twice, once for the base reader
    /// and once for the flag lookup in OnEndRead.
    /// </summary>
    public EllipseRowSection(DocumentContext2 context, Geom geom, Ellipse ellipse, BlockSegment segment)
        : base(context, segment.GetData(), ellipse.__nb8570371d9e171c0af5c0cd1(), 56)
    {
        this.geom = geom;
        this.ellipse = ellipse;
        data = segment.GetData();
    }

    /// <summary>
    /// Same as the segment overload, but for a caller that already holds the 56-byte record.
    /// </summary>
    public EllipseRowSection(DocumentContext2 context, Geom geom, Ellipse ellipse, byte[] data)
        : base(context, data, ellipse.__nb8570371d9e171c0af5c0cd1(), 56)
    {
        this.geom = geom;
        this.ellipse = ellipse;
        this.data = data;
    }

    protected override void OnEndRead()
    {
        // Masks run 1, 2, 4, 8, 16, 32 for X through D, so a flag byte of 5 sets the bits passed
        // with X (1) and A (4).
        int flags = data[55];
        // With no master shape, or a master with null Geoms, both lookups give null and every cell
        // is resolved with a null master formula.
        Geom masterGeom = GetMasterShape() == null || GetMasterShape().Geoms == null ? null : GetMasterShape().Geoms.adwn(geom.IX);
        Ellipse masterEllipse = masterGeom == null ? null : masterGeom.CoordinateCol.EllipseCol.adpq(ellipse.IX);
        ResolveUnitFormula(ellipse.X.Ufe, masterEllipse == null ? null : masterEllipse.X.Ufe, 0, flags, 1);
        ResolveUnitFormula(ellipse.Y.Ufe, masterEllipse == null ? null : masterEllipse.Y.Ufe, 1, flags, 2);
        ResolveUnitFormula(ellipse.A.Ufe, masterEllipse == null ? null : masterEllipse.A.Ufe, 2, flags, 4);
        ResolveUnitFormula(ellipse.B.Ufe, masterEllipse == null ? null : masterEllipse.B.Ufe, 3, flags, 8);
        ResolveUnitFormula(ellipse.C.Ufe, masterEllipse == null ? null : masterEllipse.C.Ufe, 4, flags, 16);
        ResolveUnitFormula(ellipse.D.Ufe, masterEllipse == null ? null : masterEllipse.D.Ufe, 5, flags, 32);
    }

    protected override void __n7fb7938691605ba2e77dbec2()
    {
        ReadX();
        ReadY();
        ReadA();
        ReadB();
        ReadC();
        ReadD();
    }

    /// <summary>
    /// The slots sit at offsets 0, 9, 18, 27, 36 and 45, so the six cells fill bytes 0 to 53 ahead
    /// of the flag byte.
    /// </summary>
    private void ReadX()
    {
        ReadValue(ellipse.X.Ufe, 0);
        ReadValue(ellipse.X, 1);
    }

    private void ReadY()
    {
        ReadValue(ellipse.Y.Ufe, 9);
        ReadValue(ellipse.Y, 10);
    }

    private void ReadA()
    {
        ReadValue(ellipse.A.Ufe, 18);
        ReadValue(ellipse.A, 19);
    }

    private void ReadB()
    {
        ReadValue(ellipse.B.Ufe, 27);
        ReadValue(ellipse.B, 28);
    }

    private void ReadC()
    {
        ReadValue(ellipse.C.Ufe, 36);
        ReadValue(ellipse.C, 37);
    }

    private void ReadD()
    {
        ReadValue(ellipse.D.Ufe, 45);
        ReadValue(ellipse.D, 46);
    }
}
