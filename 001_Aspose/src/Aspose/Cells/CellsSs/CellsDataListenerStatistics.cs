/*
 * Listener that records the row and cell position, cell index and row and column index last passed
 * to UpdateCellArrayIndex, and exposes them through read-only properties. It can also be chained
 * to a parent listener; RegisterChain rejects chains that would form a cycle.
 */
using Aspose.Cells;
namespace Aspose.Cells.CellsSs
{
	internal class CellsDataListenerStatistics : ICellsDataListener
	{
		private ICellsDataListener m_Parent;

		private AbstractRowCollection m_Rows;

		private AbstractRow m_Row;

		private int m_ArrCellIndex;

		/// <summary>
		/// Starts at -1, so the row position reads -1 until the first update, while the other
		/// values read 0.
		/// </summary>
		private int m_ArrRowPos = -1;

		private int m_ArrCellPos;

		private int m_ArrRowIndex;

		private int m_ArrColIndex;

		public int CellsArrayCellIndex => m_ArrCellIndex;

		public int CellsArrayRowIndex => m_ArrRowIndex;

		public int CellsArrayColumnIndex => m_ArrColIndex;

		public int CellsArrayRowPosition => m_ArrRowPos;

		public int CellsArrayCellPosition => m_ArrCellPos;

		public CellsDataListenerStatistics(Cells cells)
		{
			m_Rows = cells.RowsData;
		}

		public void UpdateCellArrayIndex(int rowPos, int cellPos, int cellIndex, AbstractRow row, int rowIndex, int colIndex)
		{
			m_ArrRowPos = rowPos;
			m_ArrCellPos = cellPos;
			m_ArrCellIndex = cellIndex;
			m_Row = row;
			m_ArrRowIndex = rowIndex;
			m_ArrColIndex = colIndex;
		}

		/// <summary>
		/// Walks the proposed parent chain; if this listener appears anywhere in it, registering
		/// would create a cycle, so an exception is thrown. Passing null clears the parent.
		/// </summary>
		public void RegisterChain(ICellsDataListener parent)
		{
			ICellsDataListener chain = parent;
			while (parent != null)
			{
				if (parent == this)
				{
					throw new CellsException(ExceptionType.Limitation, "Invalid listener");
				}
				parent = parent.GetRegisterChain();
			}
			m_Parent = chain;
		}

		public ICellsDataListener GetRegisterChain()
		{
			return m_Parent;
		}
	}
}
