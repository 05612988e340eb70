/*
 * Reads one elliptical-arc row of a shape's geometry from its byte record into an EllipticalArcTo.
 * ReadCells fills the six cells X, Y, A, B, C and D from fixed offsets. OnEndRead then resolves
 * each cell's formula against the matching arc of the master shape, when one exists.
 */
using Aspose.Diagram;

internal sealed class EllipticalArcRow : FormulaRecordReader
{
    #region Constructors and Destructor

    public EllipticalArcRow(DocumentContext2 context, Geom geom, EllipticalArcTo arc, byte[] data)
        : base(context, data, arc.GetRecordId(), 56)
    {
        this.geom = geom;
        this.data = data;
        this.arc = arc;
    }

    #endregion

    #region Protected Methods

    protected override void OnEndRead()
    {
        // Byte 55 holds one bit per cell, passed with the cell index: X 1, Y 2, A 4, B 8, C 16, D
        // 32.
        int ws = data[55];
        // The master arc is looked up by this geometry's IX and then the arc's IX; a missing
        // master shape, geometry list, geometry or arc yields null instead.
        Geom g = GetMasterShape() == null || GetMasterShape().Geoms == null ? null : GetMasterShape().Geoms.FindByIndex(geom.IX);
        EllipticalArcTo eip = g == null ? null : g.CoordinateCol.EllipticalArcToCol.FindByIndex(arc.IX);
        ResolveUnitFormula(arc.X.Ufe, eip == null ? null : eip.X.Ufe, 0, ws, 1);
        ResolveUnitFormula(arc.Y.Ufe, eip == null ? null : eip.Y.Ufe, 1, ws, 2);
        ResolveUnitFormula(arc.A.Ufe, eip == null ? null : eip.A.Ufe, 2, ws, 4);
        ResolveUnitFormula(arc.B.Ufe, eip == null ? null : eip.B.Ufe, 3, ws, 8);
        ResolveUnitFormula(arc.C.Ufe, eip == null ? null : eip.C.Ufe, 4, ws, 16);
        ResolveUnitFormula(arc.D.Ufe, eip == null ? null : eip.D.Ufe, 5, ws, 32);
    }

    protected override void ReadCells()
    {
        ReadX();
        ReadY();
        ReadA();
        ReadB();
        ReadC();
        ReadD();
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Each cell takes nine bytes: its Ufe at offset 9k and its value at 9k+1, so D (k = 5) starts
    /// at 45.
    /// </summary>
    private void ReadX()
    {
        ReadValue(arc.X.Ufe, 0);
        ReadValue(arc.X, 1);
    }

    private void ReadY()
    {
        ReadValue(arc.Y.Ufe, 9);
        ReadValue(arc.Y, 10);
    }

    private void ReadA()
    {
        ReadValue(arc.A.Ufe, 18);
        ReadValue(arc.A, 19);
    }

    private void ReadB()
    {
        ReadValue(arc.B.Ufe, 27);
        ReadValue(arc.B, 28);
    }

    private void ReadC()
    {
        ReadValue(arc.C.Ufe, 36);
        ReadValue(arc.C, 37);
    }

    private void ReadD()
    {
        ReadValue(arc.D.Ufe, 45);
        ReadValue(arc.D, 46);
    }

    #endregion

    #region Private Fields

    private EllipticalArcTo arc;
    private Geom geom;
    private byte[] data;

    #endregion
}
