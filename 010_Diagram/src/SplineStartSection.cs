/*
 * Reads the spline-start row of a geometry section from a 46-byte binary record into a
 * SplineStart. X and Y each have a formula at the slot start and a value one byte later, at
 * offsets 0/1 and 9/10. A, B and C are read as values only, at 18, 26 and 34, and D as a sized
 * value at 42. OnEndRead takes the flag byte at offset 45 and the spline start with the same IX in
 * the master shape's geometry of the same IX. It resolves the formulas of all six cells with masks
 * 1 to 32.
 */
using Aspose.Diagram;

internal sealed class SplineStartSection : FormulaRecordReader
{
    private SplineStart splineStart;
    private byte[] data;
    private Geom geom;
    public SplineStartSection(DocumentContext2 context, Geom geom, SplineStart splineStart, BlockSegment segment)
        : base(context, segment.GetData(), splineStart.__nb8570371d9e171c0af5c0cd1(), 46)
    {
        this.geom = geom;
        this.splineStart = splineStart;
        data = segment.GetData();
    }

    protected override void OnEndRead()
    {
        int flags = data[45];
        Geom masterGeom = GetMasterShape() == null || GetMasterShape().Geoms == null ? null : GetMasterShape().Geoms.adwn(geom.IX);
        // With no master shape, no master Geoms, or no match returned for this IX, null is passed
        // as the master formula for every cell.
        SplineStart masterStart = masterGeom == null ? null : masterGeom.CoordinateCol.SplineStartCol.aftq(splineStart.IX);
        ResolveUnitFormula(splineStart.X.Ufe, masterStart == null ? null : masterStart.X.Ufe, 0, flags, 1);
        ResolveUnitFormula(splineStart.Y.Ufe, masterStart == null ? null : masterStart.Y.Ufe, 1, flags, 2);
        ResolveUnitFormula(splineStart.A.Ufe, masterStart == null ? null : masterStart.A.Ufe, 2, flags, 4);
        ResolveUnitFormula(splineStart.B.Ufe, masterStart == null ? null : masterStart.B.Ufe, 3, flags, 8);
        ResolveUnitFormula(splineStart.C.Ufe, masterStart == null ? null : masterStart.C.Ufe, 4, flags, 16);
        ResolveUnitFormula(splineStart.D.Ufe, masterStart == null ? null : masterStart.D.Ufe, 5, flags, 32);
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

    private void ReadX()
    {
        ReadValue(splineStart.X.Ufe, 0);
        ReadValue(splineStart.X, 1);
    }

    private void ReadY()
    {
        ReadValue(splineStart.Y.Ufe, 9);
        ReadValue(splineStart.Y, 10);
    }

    /// <summary>
    /// From A on, slots are 8 bytes apart (18, 26, 34) rather than 9, since no formula is read for
    /// A, B or C here.
    /// </summary>
    private void ReadA()
    {
        ReadValue(splineStart.A, 18);
    }

    private void ReadB()
    {
        ReadValue(splineStart.B, 26);
    }

    private void ReadC()
    {
        ReadValue(splineStart.C, 34);
    }

    /// <summary>
    /// D starts at 42, and the flag byte read at offset 45 comes after it, at the end of the
    /// 46-byte record.
    /// </summary>
    private void ReadD()
    {
        ReadSizedValue(splineStart.D, 42);
    }
}
