/*
 * Visitor that recalculates every formula cell it is shown and ignores plain values. StartSheet
 * points the shared calculation context at a sheet before its cells are visited, and FinishSheet
 * then clears that sheet's cache.
 */
using Aspose.Cells.CellsSs;

namespace Aspose.Cells.FormulaModel
{
	internal class CellVisitorCalculate : ICellVisitor
	{
		private readonly FormulaCalcRelInfo m_RelInfo;

		private readonly CellData m_Buffer = new CellData();

		internal CellVisitorCalculate(FormulaCalcRelInfo relInfo)
		{
			m_RelInfo = relInfo;
		}

		public void StartSheet(Worksheet sheet)
		{
			m_RelInfo.ResetSheet(sheet);
		}

		public void FinishSheet(Worksheet sheet)
		{
			m_RelInfo.Cache.ClearSheetCache(sheet.Index);
		}

		public bool Visit(AbstractRow rowData, int position)
		{
			CellData cellData = rowData.ValueToCellData(position, m_Buffer);
			if (cellData.RawType != RawCellValueType.Formula)
			{
				return false;
			}
			FormulaCell f = (FormulaCell)cellData.Value;
			m_RelInfo.ProcessCalculation(f);
			return false;
		}
	}
}
