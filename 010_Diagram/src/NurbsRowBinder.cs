/*
 * Reads a NURBSTo row's seven cells from a binary segment and resolves their formulas against the
 * matching master-shape row. The Read methods fill the cells from fixed byte offsets. OnEndRead
 * takes a flag byte at offset 60 and gives each cell its own bit. The master row is looked up by
 * the geometry's IX and then the row's IX; it is null when the master shape, its geometries or
 * that row is missing.
 */
using System;
using Aspose.Diagram;
internal sealed class NurbsRowBinder : FormulaRecordReader
{
    
    private Aspose.Diagram.NURBSTo nurbsTo;
    private byte[] data;
    private Aspose.Diagram.Geom geom;
    
    public NurbsRowBinder(DocumentContext2 context, Aspose.Diagram.Geom geom, Aspose.Diagram.NURBSTo nurbsTo, BlockSegment segment) : base(context, segment.GetData(), nurbsTo.__nb8570371d9e171c0af5c0cd1(), 61)
    {
        this.geom = geom;
        this.nurbsTo = nurbsTo;
        // The raw bytes are kept so OnEndRead can read the flag byte.
        data = segment.GetData();
    }
    
    protected override void OnEndRead()
    {
        // Every cell receives the same flag byte with its own mask; for example, A uses 4 (bit 2)
        // and E uses 64 (bit 6).
        int flags = data[60];
        Aspose.Diagram.Geom masterGeom = GetMasterShape() == null || GetMasterShape().Geoms == null ? null : GetMasterShape().Geoms.adwn(geom.IX);
        Aspose.Diagram.NURBSTo masterNurbsTo = masterGeom == null ? null : masterGeom.CoordinateCol.NURBSToCol.aemf(nurbsTo.IX);
        ResolveUnitFormula(nurbsTo.X.Ufe, masterNurbsTo == null ? null : masterNurbsTo.X.Ufe, 0, flags, 1);
        ResolveUnitFormula(nurbsTo.Y.Ufe, masterNurbsTo == null ? null : masterNurbsTo.Y.Ufe, 1, flags, 2);
        ResolveUnitFormula(nurbsTo.A.Ufe, masterNurbsTo == null ? null : masterNurbsTo.A.Ufe, 2, flags, 4);
        ResolveUnitFormula(nurbsTo.B.Ufe, masterNurbsTo == null ? null : masterNurbsTo.B.Ufe, 3, flags, 8);
        ResolveUnitFormula(nurbsTo.C.Ufe, masterNurbsTo == null ? null : masterNurbsTo.C.Ufe, 4, flags, 16);
        ResolveUnitFormula(nurbsTo.D.Ufe, masterNurbsTo == null ? null : masterNurbsTo.D.Ufe, 5, flags, 32);
        ResolveUnitFormula(nurbsTo.E.Ufe, masterNurbsTo == null ? null : masterNurbsTo.E.Ufe, 6, flags, 64);
        // If E's formula equals the fixed string and its value is empty, E takes its value from
        // the master row.
        if (nurbsTo.E.Ufe.F == StringTable.GetString2(-231420791) && nurbsTo.E.Value.Length == 0 && masterNurbsTo != null)
        {
            nurbsTo.E.Value = masterNurbsTo.E.Value;
        }
        // Otherwise, E's value is reset to the formula text only when their lengths differ, so a
        // value of equal length but different text is kept.
        if (nurbsTo.E.Ufe.F != StringTable.GetString2(-231420791) && nurbsTo.E.Value.Length != nurbsTo.E.Ufe.F.Length)
        {
            nurbsTo.E.Value = nurbsTo.E.Ufe.F;
        }
    }
    
    protected override void __n7fb7938691605ba2e77dbec2()
    {
        ReadX();
        ReadY();
        ReadA();
        ReadB();
        ReadC();
        ReadD();
        ReadE();
    }
    
    private void ReadX()
    {
        // X and Y read a formula at one offset and a value at the next: X at 0 and 1, Y at 9 and
        // 10. A to D read only a value, at 8-byte steps starting from 18.
        ReadValue(nurbsTo.X.Ufe, 0);
        ReadValue(nurbsTo.X, 1);
    }
    
    private void ReadY()
    {
        ReadValue(nurbsTo.Y.Ufe, 9);
        ReadValue(nurbsTo.Y, 10);
    }
    
    private void ReadA()
    {
        ReadValue(nurbsTo.A, 18);
    }
    
    private void ReadB()
    {
        ReadValue(nurbsTo.B, 26);
    }
    
    private void ReadC()
    {
        ReadValue(nurbsTo.C, 34);
    }
    
    private void ReadD()
    {
        ReadValue(nurbsTo.D, 42);
    }
    
    private void ReadE()
    {
        // E reads its formula and its string from the same offset 51 and copies the string into
        // the formula. Any exception is caught and ignored, so E keeps whatever was read before
        // it.
        try
        {
            ReadValue(nurbsTo.E.Ufe, 51);
            ReadStringField(nurbsTo.E, 51);
            nurbsTo.E.Ufe.F = nurbsTo.E.Value;
        }
        catch (System.Exception)
        {
            
        }
    }
}
