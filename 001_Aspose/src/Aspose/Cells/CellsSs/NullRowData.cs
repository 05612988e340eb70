/*
 * Stands in for a row that holds no cells. Count and Capacity are 0, position lookups return -1,
 * and enumerators are EmptyPositionEnumerator instances. Any call that reads or writes a cell at a
 * position throws CellsException, and so does any insertion. Row-level getters read a
 * RowProperties filled with defaults when the row is built, while every row-level setter throws.
 * Maintenance calls such as EnsureCapacity, Remove, Clear and SyncData do nothing, so callers that
 * sweep all rows can pass through this one without special handling.
 */
namespace Aspose.Cells.CellsSs
{
	internal class NullRowData : Aspose.Cells.CellsSs.AbstractRow
	{
		/// <summary>
		/// Filled once by the constructor. It is the only source for RowIndex, RowXfIndex,
		/// GetRowOption, RowRawHeight and ToRowProperties, and no member here changes it
		/// afterwards.
		/// </summary>
		internal readonly Aspose.Cells.CellsSs.RowProperties RowProperties = new Aspose.Cells.CellsSs.RowProperties();

		internal NullRowData(int rowIndex, Cells cells)
		{
			// The row index and owning Cells are handed to ToDefault, so the defaults are set up
			// for this particular row.
			RowProperties.ToDefault(rowIndex, cells);
		}

		public override int Count
		{
			get
			{
				return 0;
			}
		}

		/// <summary>
		/// No position is ever valid (Count is 0 and IsValidPosition is false), so asking for the
		/// id at any position throws instead of returning a value.
		/// </summary>
		public override int GetIdByPosition(int position)
		{
			throw new CellsException(ExceptionType.InvalidData, "No cell in the row");
		}

		/// <summary>
		/// Every id is reported as absent with -1, whatever is asked; the overloads below take
		/// range hints and give the same answer.
		/// </summary>
		public override int GetPosition(int id)
		{
			return -1;
		}

		public override int GetPosition(int id, int rawPos)
		{
			return -1;
		}

		public override int GetPosition(int id, int lowPos, int highPos)
		{
			return -1;
		}

		/// <summary>
		/// False for every pos, including 0, because the row has no slots.
		/// </summary>
		public override bool IsValidPosition(int pos)
		{
			return false;
		}

		public override int SyncPosition(int id, int rawPos)
		{
			return -1;
		}

		public override int GetSequencePosition(int sn)
		{
			return -1;
		}

		public override int GetPositionSequence(int position)
		{
			return -1;
		}

		public override int GetAdjacentPosition(int position, bool reversed)
		{
			return -1;
		}

		/// <summary>
		/// Both enumerator factories ignore their arguments and return an EmptyPositionEnumerator,
		/// consistent with Count being 0.
		/// </summary>
		public override Aspose.Cells.CellsSs.IPositionEnumerator GetPositionEnumerator()
		{
			return new Aspose.Cells.CellsSs.EmptyPositionEnumerator(-1);
		}

		public override Aspose.Cells.CellsSs.IPositionEnumerator GetPositionEnumeratorBetweenPosition(int startPosition, int endPosition, bool reversed)
		{
			return new Aspose.Cells.CellsSs.EmptyPositionEnumerator(-1);
		}

		public override int Capacity
		{
			get
			{
				return 0;
			}
		}

		/// <summary>
		/// There is no storage to grow, so the requested count is ignored.
		/// </summary>
		public override void EnsureCapacity(int count)
		{
		}

		public override void Remove(int position, int count)
		{
		}

		/// <summary>
		/// Reports 0 cells removed for any range, because there is nothing to remove.
		/// </summary>
		public override int RemoveBetweenPosition(int startPosition, int endPosition)
		{
			return 0;
		}

		public override int GetCountBetweenPosition(int startPosition, int endPosition)
		{
			return 0;
		}

		public override void ShiftIdFromPosition(int position, int offset)
		{
		}

		public override void Clear(int initCapacity)
		{
		}

		/// <summary>
		/// Returns false for any limit to signal that nothing was trimmed; TrimSequentially behaves
		/// the same way.
		/// </summary>
		public override bool Trim(int limit, int expandSize)
		{
			return false;
		}

		public override void SyncData(int rowDataPos)
		{
		}

		public override void SyncData()
		{
		}

		/// <summary>
		/// Returns -1, the same not-found value the position methods use.
		/// </summary>
		public override int Sync()
		{
			return -1;
		}

		/// <summary>
		/// Insertion throws rather than dropping the cell, so a caller never believes a cell was
		/// stored in this row.
		/// </summary>
		public override int InsertCell(int position, Aspose.Cells.CellsSs.CellData celldata)
		{
			throw new CellsException(ExceptionType.InvalidData, "Null row should not be inserted with cell");
		}

		public override int InsertCells(int position, Aspose.Cells.CellsSs.CellData[] cellsdata, int offset, int count)
		{
			throw new CellsException(ExceptionType.InvalidData, "Null row should not be inserted with cell");
		}

		public override int InsertCells(int position, Aspose.Cells.CellsSs.AbstractRow rowData, int srcPosition, int count, int shareMode)
		{
			throw new CellsException(ExceptionType.InvalidData, "Null row should not be inserted with cell");
		}

		/// <summary>
		/// Each per-position accessor from here to UpdateCellData throws the same "No cell in the
		/// row" exception, because no position exists to read or update.
		/// </summary>
		public override int GetXfIndexByPosition(int position)
		{
			throw new CellsException(ExceptionType.InvalidData, "No cell in the row");
		}

		public override void UpdateXfIndexByPosition(int position, int xf)
		{
			throw new CellsException(ExceptionType.InvalidData, "No cell in the row");
		}

		public override Aspose.Cells.CellsSs.RawCellValueType GetTypeByPosition(int position)
		{
			throw new CellsException(ExceptionType.InvalidData, "No cell in the row");
		}

		public override object GetValueByPosition(int position)
		{
			throw new CellsException(ExceptionType.InvalidData, "No cell in the row");
		}

		public override void UpdateValueByPosition(int position, Aspose.Cells.CellsSs.CellData celldata)
		{
			throw new CellsException(ExceptionType.InvalidData, "No cell in the row");
		}

		public override int GetValueIndexByPosition(int position)
		{
			throw new CellsException(ExceptionType.InvalidData, "No cell in the row");
		}

		public override void UpdateValueIndexByPosition(int position, int indexValue)
		{
			throw new CellsException(ExceptionType.InvalidData, "No cell in the row");
		}

		public override Aspose.Cells.CellsSs.CellData ValueToCellData(int position, Aspose.Cells.CellsSs.CellData celldata)
		{
			throw new CellsException(ExceptionType.InvalidData, "No cell in the row");
		}

		public override Aspose.Cells.CellsSs.CellData ToCellData(int position, Aspose.Cells.CellsSs.CellData celldata, int fields)
		{
			throw new CellsException(ExceptionType.InvalidData, "No cell in the row");
		}

		public override void UpdateCellData(int position, Aspose.Cells.CellsSs.CellData celldata, int fields)
		{
			throw new CellsException(ExceptionType.InvalidData, "No cell in the row");
		}

		/// <summary>
		/// With no cells, the row has no pooled strings, pooled formulas or cell data objects to
		/// report.
		/// </summary>
		public override bool HasPooledString
		{
			get
			{
				return false;
			}
		}

		public override bool HasPooledFormula
		{
			get
			{
				return false;
			}
		}

		public override bool HasCellDataObject
		{
			get
			{
				return false;
			}
		}

		public override int RowIndex
		{
			get
			{
				return RowProperties.RowIndex;
			}
		}

		/// <summary>
		/// The getter reads the default XF index, and the setter throws, so the row's format cannot
		/// be changed through this object.
		/// </summary>
		public override int RowXfIndex
		{
			get
			{
				return RowProperties.XfIndex;
			}
			set
			{
				throw new CellsException(ExceptionType.InvalidData, "Null row should not be changed");
			}
		}

		/// <summary>
		/// Only index 0 selects OptionCommon. Every other index, whether negative or larger,
		/// returns OptionExt.
		/// </summary>
		public override byte GetRowOption(int optionIndex)
		{
			if (optionIndex == 0)
			{
				return RowProperties.OptionCommon;
			}
			return RowProperties.OptionExt;
		}

		public override void SetRowOption(int optionIndex, byte option)
		{
			throw new CellsException(ExceptionType.InvalidData, "Null row should not be changed");
		}

		public override int RowRawHeight
		{
			get
			{
				return RowProperties.RawHeight;
			}
			set
			{
				throw new CellsException(ExceptionType.InvalidData, "Null row should not be changed");
			}
		}

		public override bool TrimSequentially(int limit, int expandCount)
		{
			return false;
		}

		/// <summary>
		/// Both arguments are ignored and the RowProperties field is returned, so the rowProps
		/// buffer passed by the caller is never filled.
		/// </summary>
		public override Aspose.Cells.CellsSs.RowProperties ToRowProperties(Aspose.Cells.CellsSs.RowProperties rowProps, int fields)
		{
			return RowProperties;
		}

		public override void UpdateRowProperties(Aspose.Cells.CellsSs.RowProperties rowProps, int fields)
		{
			throw new CellsException(ExceptionType.InvalidData, "Null row should not be changed");
		}

		/// <summary>
		/// There is no cached data, so null is returned.
		/// </summary>
		public override object GetCacheData()
		{
			return null;
		}
	}
}
