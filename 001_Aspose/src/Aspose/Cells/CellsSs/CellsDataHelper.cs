/*
 * Helpers that read, write and remove cells in a sheet's raw row storage while keeping the shared
 * string table and formula pool consistent. Value setters check whether the cell holds a formula:
 * if so, the result is written into the formula wrapper and the cell stays a formula. Each removal
 * method first releases the string or formula entry of every cell it will delete, then deletes the
 * range itself. The release walk is skipped, or cut short, once both the string table and the
 * formula pool report no entries, because nothing is left to release.
 */
using System;
using Aspose.Cells;
using Aspose.Cells.FormulaModel;
using Aspose.Cells.Utility;
namespace Aspose.Cells.CellsSs
{
	internal class CellsDataHelper
	{
		/// <summary>
		/// Builds a Cell that is detached from the sheet's real rows. It creates a new one-row row
		/// collection that shares the sheet's string table but has its own formula pool, inserts
		/// one row and one cell into it, and wraps them. The position returned by InsertRow is used
		/// to fetch the row just inserted.
		/// </summary>
		public static Cell GetStandaloneCell(Cells cells, int row, int column)
		{
			AbstractRowCollection abstractRowCollection = new RowCollectionImplList(1, 1, cells.Sheets.StringTable, new FormulaPool(cells.sheet));
			RowCollection rows = new RowCollection(cells, abstractRowCollection);
			RowProperties rowProperties = new RowProperties();
			rowProperties.RowIndex = row;
			int rowByPosition = abstractRowCollection.InsertRow(-1, rowProperties, 1);
			Row row2 = new Row(cells, rows, abstractRowCollection.GetRowByPosition(rowByPosition, true), false);
			CellData cellData = new CellData();
			cellData.Column = (short)column;
			int index = row2.RowData.InsertCell(-1, cellData);
			return new Cell(row2, index, cellData, false);
		}

		/// <summary>
		/// When the cell holds a formula, only the cached result inside its FormulaCell is changed
		/// and the formula itself is kept. Otherwise the cell's raw type and value are replaced
		/// outright.
		/// </summary>
		public static void SetCellReadValue(CellData data, RawCellValueType type, object value)
		{
			if (data.RawType == RawCellValueType.Formula)
			{
				FormulaCell obj = (FormulaCell)data.Value;
				obj.RawType = type;
				obj.Value = value;
			}
			else
			{
				data.RawType = type;
				data.Value = value;
			}
		}

		/// <summary>
		/// Formula cells store the string directly in the formula's cached result. Other cells
		/// store the reference returned by pool.AddString, so the text lives in the shared pool.
		/// </summary>
		public static void SetStringValue(CellData data, string value, IStringPool pool)
		{
			if (data.RawType == RawCellValueType.Formula)
			{
				FormulaCell obj = (FormulaCell)data.Value;
				obj.RawType = RawCellValueType.String;
				obj.Value = value;
			}
			else
			{
				data.RawType = RawCellValueType.String;
				data.Value = pool.AddString(value);
			}
		}

		public static void ThrowInvalidStringValueException(string cellName)
		{
			throw new CellsException(ExceptionType.Limitation, "You want to put a string longer than 32K to Cell " + cellName + ". MS Excel only allows to put a string shorter than 32K to a Cell.");
		}

		/// <summary>
		/// A null style stores -1 as the XF index. A style with no Sheets is attached to these
		/// cells' Sheets before FindXFIndex, so the lookup runs against this StylePool.
		/// </summary>
		public static void SetCellReadStyle(AbstractRow rowData, int position, Cells cells, Style style)
		{
			if (style == null)
			{
				rowData.UpdateXfIndexByPosition(position, -1);
				return;
			}
			if (style.Sheets == null)
			{
				style.Sheets = cells.Sheets;
			}
			rowData.UpdateXfIndexByPosition(position, cells.Sheets.StylePool.FindXFIndex(style));
		}

		/// <summary>
		/// Releases the pool entry a cell's value occupies: the RefString in the string table, or
		/// the FormulaCell's Index slot in the formula pool. Cells of other types need nothing
		/// released.
		/// </summary>
		public static void Derefer(Cells cells, CellData data)
		{
			switch (data.RawType)
			{
			case RawCellValueType.String:
				cells.Sheets.StringTable.RemoveString((RefString)data.Value);
				break;
			case RawCellValueType.Formula:
				cells.FormulaPool.RemoveAt(((FormulaCell)data.Value).Index);
				break;
			}
		}

		/// <summary>
		/// Removes the rows whose ids fall between startRow and endRow, first releasing every
		/// string and formula those rows hold, and returns RemoveBetweenId's result. num tracks an
		/// empty string table and flag an empty formula pool.
		/// </summary>
		public static int RemoveRange(Cells cells, AbstractRowCollection rowsData, int startRow, int endRow)
		{
			IStringPool stringTable = cells.Sheets.StringTable;
			FormulaPool formulaPool = cells.FormulaPool;
			bool num = stringTable.UniqueCount < 1;
			bool flag = formulaPool.Count < 1;
			if (num && flag)
			{
				return rowsData.RemoveBetweenId(startRow, endRow);
			}
			IPositionEnumerator positionEnumeratorBetweenId = rowsData.GetPositionEnumeratorBetweenId(startRow, endRow, false);
			// A null enumerator means the range holds no rows, so nothing is removed and 0 is
			// returned.
			if (positionEnumeratorBetweenId == null)
			{
				return 0;
			}
			while (true)
			{
				int num2 = positionEnumeratorBetweenId.MoveNext();
				if (num2 < 0)
				{
					break;
				}
				AbstractRow rowByPosition = rowsData.GetRowByPosition(num2, true);
				// Rows with no cells hold no pool entries to release.
				if (rowByPosition.Count <= 0)
				{
					continue;
				}
				IPositionEnumerator positionEnumerator = rowByPosition.GetPositionEnumerator();
				while (true)
				{
					// num2 is reused for cell positions here; the outer loop overwrites it on its
					// next MoveNext.
					num2 = positionEnumerator.MoveNext();
					if (num2 < 0)
					{
						break;
					}
					switch (rowByPosition.GetTypeByPosition(num2))
					{
					case RawCellValueType.String:
						stringTable.RemoveString(rowByPosition.GetValueIndexByPosition(num2));
						// Example: with one unique string and an empty formula pool, releasing
						// that string drops UniqueCount below 1, so the rest of the walk is
						// skipped and the range is removed at once.
						num = stringTable.UniqueCount < 1;
						if (num && flag)
						{
							return rowsData.RemoveBetweenId(startRow, endRow);
						}
						break;
					case RawCellValueType.Formula:
						formulaPool.RemoveAt(rowByPosition.GetValueIndexByPosition(num2));
						flag = formulaPool.Count < 1;
						if (flag && num)
						{
							return rowsData.RemoveBetweenId(startRow, endRow);
						}
						break;
					}
				}
			}
			return rowsData.RemoveBetweenId(startRow, endRow);
		}

		/// <summary>
		/// The same release-then-remove pass as the row version, but over the cells of one row
		/// whose column ids fall between startColumn and endColumn.
		/// </summary>
		public static int RemoveRange(Cells cells, AbstractRow rowData, int startColumn, int endColumn)
		{
			IStringPool stringTable = cells.Sheets.StringTable;
			FormulaPool formulaPool = cells.FormulaPool;
			bool num = stringTable.UniqueCount < 1;
			bool flag = formulaPool.Count < 1;
			if (num && flag)
			{
				return rowData.RemoveBetweenId(startColumn, endColumn);
			}
			IPositionEnumerator positionEnumeratorBetweenId = rowData.GetPositionEnumeratorBetweenId(startColumn, endColumn, false);
			if (positionEnumeratorBetweenId == null)
			{
				return 0;
			}
			while (true)
			{
				int num2 = positionEnumeratorBetweenId.MoveNext();
				if (num2 < 0)
				{
					break;
				}
				switch (rowData.GetTypeByPosition(num2))
				{
				case RawCellValueType.String:
					stringTable.RemoveString(rowData.GetValueIndexByPosition(num2));
					num = stringTable.UniqueCount < 1;
					if (num && flag)
					{
						return rowData.RemoveBetweenId(startColumn, endColumn);
					}
					break;
				case RawCellValueType.Formula:
					formulaPool.RemoveAt(rowData.GetValueIndexByPosition(num2));
					flag = formulaPool.Count < 1;
					if (flag && num)
					{
						return rowData.RemoveBetweenId(startColumn, endColumn);
					}
					break;
				}
			}
			return rowData.RemoveBetweenId(startColumn, endColumn);
		}

		/// <summary>
		/// The same pass again, but the range is given by physical positions in the row rather than
		/// by column ids.
		/// </summary>
		public static int RemoveBetweenPosition(Cells cells, AbstractRow rowData, int startPosition, int endPosition)
		{
			IStringPool stringTable = cells.Sheets.StringTable;
			FormulaPool formulaPool = cells.FormulaPool;
			bool num = stringTable.UniqueCount < 1;
			bool flag = formulaPool.Count < 1;
			if (num && flag)
			{
				return rowData.RemoveBetweenPosition(startPosition, endPosition);
			}
			IPositionEnumerator positionEnumeratorBetweenPosition = rowData.GetPositionEnumeratorBetweenPosition(startPosition, endPosition, false);
			if (positionEnumeratorBetweenPosition == null)
			{
				return 0;
			}
			while (true)
			{
				int num2 = positionEnumeratorBetweenPosition.MoveNext();
				if (num2 < 0)
				{
					break;
				}
				switch (rowData.GetTypeByPosition(num2))
				{
				case RawCellValueType.String:
					stringTable.RemoveString(rowData.GetValueIndexByPosition(num2));
					num = stringTable.UniqueCount < 1;
					if (num && flag)
					{
						return rowData.RemoveBetweenPosition(startPosition, endPosition);
					}
					break;
				case RawCellValueType.Formula:
					formulaPool.RemoveAt(rowData.GetValueIndexByPosition(num2));
					flag = formulaPool.Count < 1;
					if (flag && num)
					{
						return rowData.RemoveBetweenPosition(startPosition, endPosition);
					}
					break;
				}
			}
			return rowData.RemoveBetweenPosition(startPosition, endPosition);
		}

		/// <summary>
		/// Releases the string or formula entry of the cell at pos before removing that single
		/// cell, so the pool never keeps an entry for a deleted cell.
		/// </summary>
		public static void Remove(Cells cells, AbstractRow rowData, int pos)
		{
			switch (rowData.GetTypeByPosition(pos))
			{
			case RawCellValueType.String:
				cells.Sheets.StringTable.RemoveString(rowData.GetValueIndexByPosition(pos));
				break;
			case RawCellValueType.Formula:
				cells.FormulaPool.RemoveAt(rowData.GetValueIndexByPosition(pos));
				break;
			}
			rowData.Remove(pos, 1);
		}
	}
}
