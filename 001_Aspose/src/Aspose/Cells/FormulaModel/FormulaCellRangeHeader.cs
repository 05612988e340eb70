/*
 * Represents a formula cell that heads a rectangular block of cells, keeping that block in
 * m_CellArea, and can strip the block's formulas. ClearRangeFormulas walks the stored rows and
 * then the stored columns inside the area, removes each formula cell's entry from the sheet's
 * formula pool, and writes a replacement value into the row: either the formula's cached result or
 * an unfilled CellData. For a shared-formula header, non-header cells are removed only when their
 * formula points back to this header.
 */
using Aspose.Cells.CellsSs;

namespace Aspose.Cells.FormulaModel
{
	class FormulaCellRangeHeader : FormulaCell
    {
        protected CellArea m_CellArea;
        protected FormulaCellRangeHeader(int rowIndex, int columnIndex, CellArea range)
            : base(rowIndex, columnIndex)
		{
            this.m_CellArea = range;
		}
		internal CellArea FormulaRange
		{
			get {return m_CellArea;}
			set {m_CellArea = value;}
		}
		internal override bool IsRangeFormulaHeader
		{
			get {return true;}
		}		
		internal void ClearRangeFormulas(Cells cells, bool keepValue)
		{
			AbstractRowCollection cellRows = cells.RowsData;
			// A null enumerator ends the method before the formula pool is touched.
			IPositionEnumerator rowenor = cellRows.GetPositionEnumeratorBetweenId(m_CellArea.StartRow, m_CellArea.EndRow, false);
			if (rowenor == null)
				return;

			FormulaPool formulaPool = cells.FormulaPool;
			// With an empty pool there are no formula entries to remove.
			if (formulaPool.Count < 1)
				return;

			bool isSharedHeader = this.IsSharedFormulaHeader;
			FormulaTokenVisitor visitor = null;
			// The visitor is only needed to read member formulas of a shared block; for other
			// headers it stays null.
			if(isSharedHeader)
				visitor = cells.sheet.InnerWorkbook.CreateFormulaTokenVisitor();

			// One CellData is reused for every cell; when keepValue is false it is never filled,
			// so it is passed as constructed.
			CellData cellData = new CellData();
			FormulaCell cell = null;
			int rowIndex;
			while((rowIndex = rowenor.MoveNext()) >= 0)
			{
				AbstractRow row = cellRows.GetRowByPosition(rowIndex, true);		
				IPositionEnumerator columnenor = row.GetPositionEnumeratorBetweenId(m_CellArea.StartColumn, m_CellArea.EndColumn, false);
				if (columnenor == null)
					continue;

                int colpos;
				while((colpos = columnenor.MoveNext()) >= 0)
				{
                    if (row.GetTypeByPosition(colpos) != RawCellValueType.Formula)
                        continue;
                    if (isSharedHeader)
                    {
                        int index = row.GetValueIndexByPosition(colpos);
                        cell = formulaPool[index];
                        if (!cell.IsRangeFormulaHeader)
                        {
                            // Header cells are removed without this check; any other member
                            // formula must start with token 1 and, after Jump, hold this header's
                            // row and column, otherwise it is left in place.
                            visitor.ResetFormula(cell.BinaryFormula, 0);
                            if (visitor.Current != 1)
                                continue;
                            visitor.Jump();
                            if ((visitor.ReadRow() != CellRow) ||
                                (visitor.ReadColumn() != CellColumn))
                                continue;   //it's not our formula header
                        }
                        formulaPool.RemoveAt(index);
                    }
                    else
                    {
                        if (keepValue)
                        {
                            int index = row.GetValueIndexByPosition(colpos);
                            cell = formulaPool[index];
                            formulaPool.RemoveAt(index);
                        }
                        else
                        {
                            formulaPool.RemoveAt(row.GetValueIndexByPosition(colpos));
                        }
                    }
                    // String results are added to the workbook string table and the value it
                    // returns is stored instead of the raw string.
                    if (keepValue)
                    {
                        cellData.RawType = cell.RawType;
                        if (cellData.RawType == RawCellValueType.String)
                            cellData.Value = cells.Sheets.StringTable.AddString((string)cell.Value);
                        else
                            cellData.Value = cell.Value;
                    }
                    row.UpdateValueByPosition(colpos, cellData);
				}
                row.TrimSequentially();
			}
		}
	}
}
