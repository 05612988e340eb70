/*
 * Matches only formula cells, using each formula's CalculationFlag as an index into the supplied
 * BoolArray; any cell without a formula never matches.
 */
using Aspose.Cells.Collections;

namespace Aspose.Cells.CellsSs
{
	class CellVisitorMatchCalcFlag : ICellVisitor
	{
        private Aspose.Cells.Collections.BoolArray m_Match;

		CellData m_Cache, m_Buffer = new CellData();

		internal CellVisitorMatchCalcFlag(Aspose.Cells.Collections.BoolArray matchFlags) { m_Match = matchFlags; }

		public bool Visit(AbstractRow rowData, int position)
		{
			m_Cache = rowData.ValueToCellData(position, m_Buffer);
			if (m_Cache.RawType == RawCellValueType.Formula)
				return m_Match[((Aspose.Cells.FormulaModel.FormulaCell)m_Cache.Value).CalculationFlag];
			return false;
		}
	}
}
