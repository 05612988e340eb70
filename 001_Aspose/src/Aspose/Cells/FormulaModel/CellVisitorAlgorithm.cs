/*
 * Base visitor that turns each visited cell into a formula node and feeds it to a statistics
 * algorithm, with subclasses choosing which rows and formula cells to skip. SetWorksheet must be
 * called before visiting, because cell keys and node conversion use the current sheet. An error
 * node returned by the algorithm is remembered, and Visit returns true for it. Reset clears both
 * the algorithm and the error state between uses. GetResult returns that error node if one
 * occurred, otherwise the algorithm's result.
 */
using System;
using Aspose.Cells.CellsSs;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.FormulaModel
{
	internal abstract class CellVisitorAlgorithm : ICellVisitor
	{
		[CXXRawPointerMember]
		protected readonly FormulaCalcRelInfo m_RelInfo;

		[CXXRawPointerMember]
		private readonly IStatisticsAlgorithm m_Algorithm;

		[CXXRawPointerMember]
		protected Worksheet m_Sheet;

		private IFormulaCalcNode m_Error;

		protected abstract bool IgnoreRow(AbstractRow rowData);

		protected abstract bool IgnoreFormula(FormulaCell fc);

		/// <summary>
		/// A single buffer is reused for every cell conversion instead of allocating a new CellData
		/// per cell.
		/// </summary>
		private readonly CellData m_Buffer = new CellData();

		private bool m_IsErr;

		internal CellVisitorAlgorithm(FormulaCalcRelInfo relInfo, IStatisticsAlgorithm algorithm)
		{
			m_RelInfo = relInfo;
			m_Algorithm = algorithm;
		}

		internal void SetWorksheet(Worksheet sheet)
		{
			m_Sheet = sheet;
		}

		public bool Visit(AbstractRow rowData, int position)
		{
			if (IgnoreRow(rowData))
			{
				return false;
			}
			CellData cellData = rowData.ToCellData(position, m_Buffer, 4);
			if (cellData.RawType == RawCellValueType.Formula && IgnoreFormula((FormulaCell)cellData.Value))
			{
				return false;
			}
			// When table formula variable cells exist, a cell listed among them is processed
			// through its stored node instead of its own value.
			if (m_RelInfo.Cache.HasVariableCells)
			{
				object obj = m_RelInfo.Cache.TableFormulaCache.VariableCells[Cell.ToKey(m_Sheet.Index, rowData.RowIndex, cellData.Column)];
				if (obj != null)
				{
					m_Error = m_Algorithm.Process((IFormulaCalcNode)obj, m_RelInfo, whole: true);
				}
				else
				{
					m_Error = m_Algorithm.Process(FormulaNodeValueUtil.ToFormulaNode(m_Sheet, cellData, m_dataOnly: false, m_RelInfo), m_RelInfo, whole: true);
				}
			}
			else
			{
				m_Error = m_Algorithm.Process(FormulaNodeValueUtil.ToFormulaNode(m_Sheet, cellData, m_dataOnly: false, m_RelInfo), m_RelInfo, whole: true);
			}
			// Only an error node sets the flag; any other node returned by Process is replaced on
			// the next visit.
			if (m_Error != null && m_Error.IsErrorNode)
			{
				m_IsErr = true;
				return true;
			}
			return false;
		}

		public void Reset()
		{
			m_Algorithm.Reset(-1, -1);
			m_IsErr = false;
			m_Error = null;
		}

		public bool IsError => m_IsErr;

		public IFormulaCalcNode GetResult()
		{
			if (m_IsErr)
			{
				return m_Error;
			}
			return m_Algorithm.Result;
		}
	}
}
