/*
 * Pairs a worksheet with export wrappers for its pivot tables, built once at construction.
 */
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Pivot;
using System.Collections;

namespace Aspose.Cells.Xls
{
	internal class XlsDataWorksheet
	{
		[CXXRawPointerMember]
		internal Worksheet _sheet;

		internal ArrayList _PivotTables;

		internal XlsDataWorksheet(Worksheet sheet)
		{
			_sheet = sheet;
			InitPivotTables();
		}

		private void InitPivotTables()
		{
			// _PivotTables stays null when the sheet has no pivot tables; otherwise it holds one
			// wrapper per pivot table, in the sheet's order.
			if (_sheet.HasPivotTable)
			{
				_PivotTables = new ArrayList();
				foreach (Aspose.Cells.Pivot.PivotTable pivotTable in _sheet.m_PivotTables)
				{
					Aspose.Cells.OpenXML.DataPivotTable value = new Aspose.Cells.OpenXML.DataPivotTable(pivotTable, "0");
					_PivotTables.Add(value);
				}
			}
		}
	}
}
