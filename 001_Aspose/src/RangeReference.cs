/*
 * Tracks a cell area on one worksheet together with a position, a second ordinal and a criteria
 * slot, and moves the area when cells shift. The position setter also raises a counter on the
 * worksheet, so that counter never falls below any position assigned here.
 */
using System.Runtime.CompilerServices;
internal sealed class RangeReference
{
    private int position;
    internal Aspose.Cells.CellArea Area;
    private int ordinal2;
    private ValueSlot criteria;
    [FieldFlag]
    private Aspose.Cells.Worksheet worksheet;
    internal RangeReference(Aspose.Cells.Worksheet sheet)
    {
        worksheet = sheet;
    }
    internal int Position()
    {
        return this.position;
    }
    internal void Position(int value)
    {
        this.position = value;
        // Only raises the worksheet value: with cjbx at 5, setting 3 leaves it at 5 and setting 8
        // makes it 8.
        if (this.worksheet.cixw.cjbx < this.position)
        {
            this.worksheet.cixw.cjbx = this.position;
        }
    }
    internal string AreaText()
    {
        return this.Area.cbll();
    }
    internal void AreaText(string value)
    {
        this.Area = Aspose.Cells.CellArea.cbll(value);
    }
    internal int Ordinal2()
    {
        return this.ordinal2;
    }
    internal void Ordinal2(int value)
    {
        this.ordinal2 = value;
    }
    internal ValueSlot Criteria()
    {
        return this.criteria;
    }
    internal void Criteria(ValueSlot value)
    {
        this.criteria = value;
    }
    /// <summary>
    /// Up and Left pass a negative count to the same helpers that Down and Right use, anchored at
    /// the shifted area's start row or column. Any other ShiftType leaves Area unchanged and
    /// returns false.
    /// </summary>
    internal bool ShiftArea(Aspose.Cells.CellArea area, int count, Aspose.Cells.ShiftType shiftType)
    {
        bool changed = false;
        switch (shiftType)
        {
            case Aspose.Cells.ShiftType.Up:
                Area = CellAreaOps.AdjustRowsForInsert(Area, area.StartRow, -count, ref changed);
                break;
            case Aspose.Cells.ShiftType.Left:
                Area = CellAreaOps.AdjustColumnsForInsert(Area, area.StartColumn, -count, ref changed);
                break;
            case Aspose.Cells.ShiftType.Down:
                Area = CellAreaOps.AdjustRowsForInsert(Area, area.StartRow, count, ref changed);
                break;
            case Aspose.Cells.ShiftType.Right:
                Area = CellAreaOps.AdjustColumnsForInsert(Area, area.StartColumn, count, ref changed);
                break;
        }
        return changed;
    }
}
