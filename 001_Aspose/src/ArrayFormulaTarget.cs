/*
 * Represents an array formula's target block as a FormulaCell carrying a CellArea, which
 * ExpandArea grows cell by cell. ApplyToCells walks each row of the area that the row collection
 * can locate, then each located column in that row. For each formula cell it drops the formula's
 * entry from the cells' formula collection and writes a CellRecord4 in its place, optionally
 * carrying over the formula's cached result. When avdg() is true, only formulas that pass a token
 * check against avdb and avdc are replaced.
 */
using System;

internal class ArrayFormulaTarget : FormulaCell
{
    protected Aspose.Cells.CellArea Area;
    protected ArrayFormulaTarget(int row, int column, Aspose.Cells.CellArea area) : base(row, column) { Area = area; }
    internal Aspose.Cells.CellArea GetArea() { return Area; }
    internal void SetArea(Aspose.Cells.CellArea area) { Area = area; }
    /// <summary>
    /// Grows the area just enough to include the cell. For rows 5 to 8, row 3 moves StartRow to 3,
    /// row 10 moves EndRow to 10, and a row inside the range changes nothing.
    /// </summary>
    internal void ExpandArea(int row, int column)
    {
        if (row < Area.StartRow) Area.StartRow = row;
        else if (row > Area.EndRow) Area.EndRow = row;
        if (column < Area.StartColumn) Area.StartColumn = column;
        else if (column > Area.EndColumn) Area.EndColumn = column;
    }
    /// <summary>
    /// Always true for this class, so ApplyToCells removes such an entry without reading its
    /// tokens.
    /// </summary>
    internal override bool IsIgnored() { return true; }
    internal void ApplyToCells(Aspose.Cells.Cells cells, bool keepValues)
    {
        int index; FormulaCell formula; TreeNode row; BlockRange formulas; FormulaTokenReader reader; CellRecord4 record;
        CellCollection rows = cells.cbnh(); IPositionCursor rowCursor = rows.LocateSegment(Area.StartRow, Area.EndRow, false);
        // When no rows are located, or the formula collection is empty, the method returns before
        // touching any cell.
        if (rowCursor == null)
        {
            return;
        }
        formulas = cells.cbmg;
        if (formulas.cellCount < 1)
        {
            return;
        }
        bool checkTokens = this.avdg();
        reader = null;
        // The reader is created, and later used, only when checkTokens is true.
        if (checkTokens)
        {
            reader = cells.cbmq.cizr().cita();
        }
        // One CellRecord4 is reused for every replaced cell. When keepValues is false, its fields
        // are never assigned here.
        record = new CellRecord4();
        formula = null;
        while (true)
        {
            index = rowCursor.Position();
            // A negative position ends the located rows; the column loop below stops by the same
            // rule.
            if (index < 0)
            {
                break;
            }
            row = rows.GetRowAt(index, true);
            IPositionCursor columnCursor = row.LocateSegment(Area.StartColumn, Area.EndColumn, false);
            if (columnCursor != null)
            {
                while (true)
                {
                    index = columnCursor.Position();
                    if (index < 0)
                    {
                        break;
                    }
                    if (ValueKind5.Formula == row.GetColumn(index))
                    {
                        if (checkTokens)
                        {
                            // For a formula cell, GetLevel gives the index of its entry in
                            // formulas. That index is used both to read the entry and to remove
                            // it.
                            int formulaIndex = row.GetLevel(index);
                            formula = formulas[formulaIndex];
                            if (!formula.IsIgnored())
                            {
                                reader.WriteBytes(formula.avcy, 0, -1);
                                // A formula that does not start with token 1 followed by this
                                // target's count and flags is skipped by continue, which leaves
                                // both the cell and its formula entry unchanged.
                                if (reader.PeekToken() != 1)
                                {
                                    continue;
                                }
                                reader.AdvanceToken();
                                if (reader.ReadCount() != this.avdb)
                                {
                                    continue;
                                }
                                if (reader.ReadFlags() != this.avdc)
                                {
                                    continue;
                                }
                            }
                            formulas.RemoveAt(formulaIndex);
                        }
                        else if (keepValues)
                        {
                            int removedIndex = row.GetLevel(index);
                            formula = formulas[removedIndex];
                            formulas.RemoveAt(removedIndex);
                        }
                        else
                        {
                            formulas.RemoveAt(row.GetLevel(index));
                        }
                        if (keepValues)
                        {
                            // Copies the formula's cached kind and value. String values are passed
                            // through cells.cbnq().cjbz.umr before they are stored.
                            record.bwad = formula.avcz;
                            if (ValueKind5.String == record.bwad)
                            {
                                record.bwae = cells.cbnq().cjbz.umr((string)(formula.avda));
                            }
                            else
                            {
                                record.bwae = formula.avda;
                            }
                        }
                        row.SetValue(index, record);
                    }
                }
                row.Matches(-1, -1, 0);
            }
        }
    }
}
