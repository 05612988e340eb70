/*
 * Provides the "excel" expression functions that read the position and contents of the cell the
 * running report band is working on. Each function follows the report's current action to its
 * current task, which must be a ReportBand, and takes that band's current cell. Reading a cell
 * value also needs the current sheet of the band's parent Excel object. Any missing link throws
 * InvalidOperationException. Row and column numbers are returned one-based, while names and cell
 * lookups add the offset to zero-based indices.
 */
using System;
using System.Reflection;

using log4net;
using Aspose.Excel;
using Cell = Aspose.Excel.Cell;
using Cells = Aspose.Excel.Cells;

using Aspose.Report.RDL;
using Aspose.Report.RDL.Attributes;
using Aspose.Report.Formatter.Excel.Tasks;
using System.Globalization;

namespace Aspose.Report.Formatter.Excel.Functions
{
	[FunctionSet("excel", "EXCEL", "Contains the functions for getting the the information of excel item")]
	public class ExcelFunctions
		:FunctionSetBase
	{
		private static readonly ILog logger =
			LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		public ExcelFunctions(Aspose.Report.RDL.Report report, VariableList variables)
			: base(report, variables)
		{
		}

		/// <summary>
		/// Follows the same action-to-band chain as GetCurrentExcelCell, but ends at the parent
		/// Excel object rather than the cell, so a band can pass one helper and fail the other.
		/// </summary>
		private Worksheet GetCurrentExcelSheet()
		{
			Aspose.Report.RDL.Action current = Report.CurrentAction;
			if(current == null)
				throw new InvalidOperationException("No action is being executed.");

			Task task = current.CurrentTask;
			if( task == null)
				throw new InvalidOperationException("No task is being executed.");

			if(!(task is ReportBand))
				throw new InvalidOperationException("No ReportBand is being executed.");

			// Only ParentExcel is checked, so whatever CurrentSheet holds is returned as it is,
			// null included.
			if(((ReportBand)task).ParentExcel == null)
				throw new InvalidOperationException("No excel  is being executed.");

			return ((ReportBand)task).ParentExcel.CurrentSheet;			
		}

		private Cell GetCurrentExcelCell()
		{
			Aspose.Report.RDL.Action current = Report.CurrentAction;
			if(current == null)
				throw new InvalidOperationException("No action is being executed.");

			Task task = current.CurrentTask;
			if( task == null)
				throw new InvalidOperationException("No task is being executed.");

			if(!(task is ReportBand))
				throw new InvalidOperationException("No ReportBand is being executed.");

			if(((ReportBand)task).CurrentCell == null)
				throw new InvalidOperationException("No excel cell is being executed.");

			return ((ReportBand)task).CurrentCell;
		}

		[FunctionAttribute("get-col", "Gets the column indexes by current cell and a specified offset value.%PARAMS%offset -> A number value%RETURN%Column indexes")]
		public byte GetCurrentColumnNum(int offset)
		{
			//Gets the current cell column index indicatores
			Cell currentCell = GetCurrentExcelCell();

			// The zero-based column becomes one-based before the offset is added: column index 2
			// with offset 1 returns 4.
			return (byte)(currentCell.Column + 1 + offset);
		}

		[FunctionAttribute("get-colname", "Gets the column name by current cell and a specified offset value.%PARAMS%offset -> A number value%RETURN%Column name")]
		public string GetCurrentColumnName(int offset)
		{
			//Gets the current cell column index indicatores
			Cell currentCell = GetCurrentExcelCell();
			
			// Unlike get-col, no 1 is added here, so the name comes from the zero-based column
			// plus the offset.
			return Cells.ColumnIndexToName((byte)(currentCell.Column + offset));		
		}

		[FunctionAttribute("get-row", "Gets the row indexes by current cell and a specified offset value.%PARAMS%offset -> A number value%RETURN%Row indexes")]
		public int GetCurrentRowNum(int offset)
		{
			Cell currentCell = GetCurrentExcelCell();
						
			// Row index 4 with offset 0 returns 5, the one-based row number.
			return currentCell.Row + 1 + offset;
		}


		[FunctionAttribute("get-rowname", "Gets the row name by current cell and a specified offset value.%PARAMS%offset -> A number value%RETURN%Row name")]
		public string GetCurrentRowName(int offset)
		{
			Cell currentCell = GetCurrentExcelCell();
						
			// This is the same number get-row returns, here turned into text.
			int rowNum = currentCell.Row + 1 + offset;

			return rowNum.ToString();
		}

		[FunctionAttribute("get-cellvalue", "Gets the value contained in specifyed cell.%PARAMS%colOffset -> A column index offset. rowOffset -> A row index offset%RETURN%Contented value.")]
		public string GetCellValue(int colOffset, int rowOffset)
		{	
			//Get the current sheet first
			Worksheet workSheet = GetCurrentExcelSheet();

			Cells sheetCells = workSheet.Cells;

			//Gets the current cell column index indicatores
			Cell currentCell = GetCurrentExcelCell();

			// Both indices are used zero-based, so with zero offsets and the current cell
			// at row 4, column 2 this reads sheetCells[4, 2].
			byte colNum = (byte)(currentCell.Column + colOffset);
			int rowNum = currentCell.Row + rowOffset;
			Cell cell = sheetCells[rowNum, colNum];
			// An empty target cell yields an empty string instead of an exception. The debug
			// message logs the current cell's column and row, not the position after the offsets.
			if(cell.Value == null)
			{
				logger.Debug(
					string.Format(
					CultureInfo.InvariantCulture,
					"The content is null - {0}:{1}", 
					currentCell.Column.ToString(), currentCell.Row.ToString()));
				
				return "";
			}

			return cell.Value.ToString();

		}
	}
}
