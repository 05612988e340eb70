/*
 * Stores a worksheet's rows as an array of row records in position order, each holding its
 * RowProperties and its own array of CellData, and exposes them through the AbstractRowCollection
 * and AbstractRow contracts. Lookups by row index or by column use binary search over these
 * arrays, so positions are plain array indexes and sequence numbers equal positions. RowImplList
 * is a light view bound to one row record and to the position it last held; Sync and SyncData
 * rebind it after the collection changes. Copying rows or cells either clones CellData and
 * RowProperties or, for share modes 2 and 4, hands over the same record or array objects, so both
 * owners see later edits. String and formula cell values are pool objects that are resolved by
 * index against the collection's string and formula pools.
 */
using System;
using System.Text;
using Aspose.Cells.Collections;
using Aspose.Cells.FormulaModel;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.CellsSs
{
	internal class RowCollectionImplList : AbstractRowCollection
	{
		/// <summary>
		/// Creates an empty collection whose row array has initRowCapacity slots; initCellCapacity
		/// becomes the default cell-array size for rows inserted with a negative capacity.
		/// </summary>
		internal RowCollectionImplList(int initRowCapacity, int initCellCapacity, IStringPool stringPool, FormulaPool formulaPool)
		{
			this.m_StringPool = stringPool;
			this.FormulaPool = formulaPool;
			this.m_RowsData = new RowCollectionImplList.RowsDataImplWithList(initRowCapacity);
			this.InitCellCapacity = initCellCapacity;
		}

		/// <summary>
		/// Deep-copies source for another Cells: every row record and every CellData in use is
		/// cloned, and string and formula values are looked up again by their pool index in the
		/// target's StringTable and FormulaPool.
		/// </summary>
		private RowCollectionImplList(RowCollectionImplList source, Cells cells)
		{
			this.m_StringPool = cells.Sheets.StringTable;
			this.FormulaPool = cells.FormulaPool;
			this.m_RowsData = new RowCollectionImplList.RowsDataImplWithList(source.m_RowsData, this.m_StringPool, this.FormulaPool);
		}

		public override ICellsDataCollection GetCopy(Cells cells)
		{
			return new RowCollectionImplList(this, cells);
		}

		public override int Capacity
		{
			get
			{
				// Length of the backing array, which can be larger than Count because unused slots
				// are kept for growth.
				return this.m_RowsData.RowsData.Length;
			}
		}

		public override int Count
		{
			get
			{
				return this.m_RowsData.Count;
			}
		}

		public override void OnStringPoolChanged(IStringPool np)
		{
			this.m_StringPool = np;
		}

		public override int GetPosition(int id)
		{
			return CollectionUtil.BinarySearch(this.m_RowsData, id, -1);
		}

		public override int GetPosition(int id, int rawPos)
		{
			return CollectionUtil.BinarySearch(this.m_RowsData, id, rawPos);
		}

		public override int GetPosition(int id, int lowPos, int highPos)
		{
			return this.m_RowsData.GetPosition(id, lowPos, highPos);
		}

		/// <summary>
		/// Valid positions run from 0 to InnerCount - 1; with InnerCount 3 that is 0, 1 and 2.
		/// </summary>
		public override bool IsValidPosition(int pos)
		{
			return pos > -1 && pos < this.m_RowsData.InnerCount;
		}

		/// <summary>
		/// Called by RowImplList.Sync with the view's row index and the position it last held,
		/// passed as rawPos.
		/// </summary>
		public override int SyncPosition(int id, int rawPos)
		{
			return CollectionUtil.BinarySearch(this.m_RowsData, id, rawPos);
		}

		/// <summary>
		/// Rows are stored contiguously, so a sequence number and a position are the same value in
		/// both directions.
		/// </summary>
		public override int GetSequencePosition(int sn)
		{
			return sn;
		}

		public override int GetPositionSequence(int position)
		{
			return position;
		}

		public override int GetAdjacentPosition(int position, bool reversed)
		{
			return this.m_RowsData.GetAdjacentPosition(position, reversed);
		}

		public override IPositionEnumerator GetPositionEnumerator()
		{
			return this.m_RowsData.GetPositionEnumerator(this);
		}

		public override IPositionEnumerator GetPositionEnumeratorBetweenPosition(int startPosition, int endPosition, bool reversed)
		{
			return this.m_RowsData.GetPositionEnumeratorBetweenPosition(this, startPosition, endPosition, reversed);
		}

		public override void EnsureCapacity(int count)
		{
			this.m_RowsData.EnsureCapacity(count);
		}

		public override void Remove(int position, int count)
		{
			this.m_RowsData.Remove(position, count);
		}

		public override int RemoveBetweenPosition(int startPosition, int endPosition)
		{
			return this.m_RowsData.RemoveBetweenPosition(startPosition, endPosition);
		}

		public override int GetCountBetweenPosition(int startPosition, int endPosition)
		{
			return this.m_RowsData.GetCountBetweenPosition(startPosition, endPosition);
		}

		public override void Clear(int initCapacity)
		{
			this.m_RowsData.Clear(initCapacity);
		}

		public override bool Trim(int limit, int expandSize)
		{
			return this.m_RowsData.Trim(limit, expandSize);
		}

		public override int GetIdByPosition(int position)
		{
			// The id of a row is its RowIndex, the same key the binary searches compare.
			return this.m_RowsData.RowsData[position].RowProperties.RowIndex;
		}

		/// <summary>
		/// Adds offset to the RowIndex of the row at position and of every row after it, while
		/// earlier rows keep theirs; rows with indexes 0,3,4 shifted by +2 from position 1 become
		/// 0,5,6.
		/// </summary>
		public override void ShiftIdFromPosition(int position, int offset)
		{
			while (position < this.m_RowsData.InnerCount)
			{
				this.m_RowsData.RowsData[position].RowProperties.RowIndex += offset;
				position++;
			}
		}

		/// <summary>
		/// Default capacity of the CellData array given to new rows when a caller passes a negative
		/// initCellCapacity.
		/// </summary>
		public override int InitCellCount
		{
			get
			{
				return this.InitCellCapacity;
			}
			set
			{
				this.InitCellCapacity = value;
			}
		}

		public override int ExpandRowCount
		{
			get
			{
				return this.m_RowsData.DefaultExpandCount;
			}
			set
			{
				this.m_RowsData.DefaultExpandCount = value;
			}
		}

		public override int InsertRow(int position, RowProperties rowProps, int initCellCapacity)
		{
			// The RowProperties are cloned, so the stored row does not share the caller's object;
			// a negative capacity falls back to InitCellCapacity.
			return this.m_RowsData.InsertValue(position, new RowCollectionImplList.RowDataImplWithList(new RowProperties(rowProps), (initCellCapacity < 0) ? this.InitCellCapacity : initCellCapacity));
		}

		public override int InsertRows(int position, RowProperties[] rowsProps, int initCellCapacity)
		{
			if (initCellCapacity < 0)
			{
				initCellCapacity = this.InitCellCapacity;
			}
			// A single row goes through InsertRow; initCellCapacity is already non-negative here.
			if (rowsProps.Length == 1)
			{
				return this.InsertRow(position, rowsProps[0], initCellCapacity);
			}
			// Each row gets its own cloned RowProperties and an empty cell array, then all rows
			// are inserted with one InsertValues call.
			RowCollectionImplList.RowDataImplWithList[] array = new RowCollectionImplList.RowDataImplWithList[rowsProps.Length];
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = new RowCollectionImplList.RowDataImplWithList(new RowProperties(rowsProps[i]), initCellCapacity);
			}
			return this.m_RowsData.InsertValues(position, array, 0, array.Length);
		}

		public override int InsertRow(int position, AbstractRow rowData, int shareMode)
		{
			// Share modes 2 and 4 with a RowImplList insert the view's own row record, so the row
			// is then shared by reference with its source; every other case builds a new record
			// through BuildRowData.
			if ((shareMode == 2 || shareMode == 4) && rowData is RowCollectionImplList.RowImplList)
			{
				return this.m_RowsData.InsertValue(position, ((RowCollectionImplList.RowImplList)rowData).RowData);
			}
			return this.m_RowsData.InsertValue(position, this.BuildRowData(rowData, shareMode));
		}

		/// <summary>
		/// Builds a row record from any AbstractRow. ToRowProperties and ToCellData may fill the
		/// scratch object passed in or return an object of their own, and the checks below tell
		/// these cases apart by reference. For share modes other than 2 and 4, a returned foreign
		/// RowProperties is copied into the scratch, so the record owns its properties.
		/// </summary>
		private RowCollectionImplList.RowDataImplWithList BuildRowData(AbstractRow rowData, int shareMode)
		{
			RowProperties rowProperties = new RowProperties();
			RowProperties rowProperties2 = rowData.ToRowProperties(rowProperties, 15);
			if (!(shareMode == 2 || shareMode == 4) && rowProperties2 != rowProperties)
			{
				rowProperties.Copy(rowProperties2);
				rowProperties2 = rowProperties;
			}
			int count = rowData.Count;
			// Cells are written straight into CellsData and InnerCount is set once at the end; the
			// cell array is sized exactly to rowData.Count.
			RowCollectionImplList.RowDataImplWithList result = new RowCollectionImplList.RowDataImplWithList(rowProperties2, count);
			if (count > 0)
			{
				// Start and end of -1 enumerate the whole source row in ascending order, and each
				// MoveNext yields the next source position.
				IPositionEnumerator positionEnumeratorBetweenPosition = rowData.GetPositionEnumeratorBetweenPosition(-1, -1, false);
				CellData cellData = new CellData();
				for (int i = 0; i < count; i++)
				{
					CellData cellData2 = rowData.ToCellData(positionEnumeratorBetweenPosition.MoveNext(), cellData, 7);
					// The source filled the scratch cell: keep it and allocate a fresh scratch, so
					// the next cell does not overwrite this one.
					if (cellData2 == cellData)
					{
						result.CellsData[i] = cellData2;
						cellData = new CellData();
					}
					else if (shareMode == 0)
					{
						cellData.Copy(cellData2);
						result.CellsData[i] = cellData;
						cellData = new CellData();
					}
					else
					{
						// Any other share mode stores the source's CellData object itself, so both
						// rows see later edits of that cell.
						result.CellsData[i] = cellData2;
					}
				}
				result.InnerCount = count;
			}
			return result;
		}

		public override int InsertRows(int position, AbstractRowCollection rows, int srcPosition, int count, int shareMode)
		{
			// A count below 1 inserts nothing and returns position unchanged.
			if (count < 1)
			{
				return position;
			}
			// Sharing with the same implementation inserts the source's row records themselves,
			// starting at srcPosition or at 0 when srcPosition is negative; both collections then
			// hold the same records.
			if ((shareMode == 2 || shareMode == 4) && rows is RowCollectionImplList)
			{
				RowCollectionImplList.RowsDataImplWithList rowsData = this.m_RowsData;
				int position2 = position;
				RowCollectionImplList.RowDataImplWithList[] rowsData2 = ((RowCollectionImplList)rows).m_RowsData.RowsData;
				int offset = (srcPosition < 0) ? 0 : srcPosition;
				object[] values = rowsData2;
				return rowsData.InsertValues(position2, values, offset, count);
			}
			RowCollectionImplList.RowDataImplWithList[] array = new RowCollectionImplList.RowDataImplWithList[count];
			// Otherwise count rows are walked from srcPosition, and each is rebuilt with
			// BuildRowData under the same share mode.
			IPositionEnumerator positionEnumeratorBetweenPosition = rows.GetPositionEnumeratorBetweenPosition(srcPosition, -1, false);
			for (int i = 0; i < count; i++)
			{
				array[i] = this.BuildRowData(rows.GetRowByPosition(positionEnumeratorBetweenPosition.MoveNext(), true), shareMode);
			}
			RowCollectionImplList.RowsDataImplWithList rowsData3 = this.m_RowsData;
			int position3 = position;
			object[] values2 = array;
			return rowsData3.InsertValues(position3, values2, 0, array.Length);
		}

		public override AbstractRow GetRowByPosition(int position, bool withCellData)
		{
			// Returns a view bound to the stored record; withCellData is not read because the
			// cells are reachable through the record.
			return new RowCollectionImplList.RowImplList(this, position, this.m_RowsData.RowsData[position]);
		}

		public override AbstractRow GetRowByCachedData(object cacheData)
		{
			// The cast requires cacheData to be a row record, as returned by
			// RowImplList.GetCacheData; position -1 leaves the view unplaced until Sync locates
			// it.
			return new RowCollectionImplList.RowImplList(this, -1, (RowCollectionImplList.RowDataImplWithList)cacheData);
		}

		public override void TrimAll(int rowLimit, int rowExpand, int cellLimit, int cellExpand)
		{
			// Trims the row array first, then the cell array of each remaining row with the cell
			// limits.
			this.m_RowsData.Trim(rowLimit, rowExpand);
			for (int i = 0; i < this.m_RowsData.InnerCount; i++)
			{
				this.m_RowsData.RowsData[i].Trim(cellLimit, cellExpand);
			}
		}

		public override RowProperties ToRowProperties(int position, RowProperties rowProps, int fields)
		{
			// Returns the stored RowProperties instance itself and ignores rowProps and fields, so
			// changes made to the result change the row.
			return this.m_RowsData.RowsData[position].RowProperties;
		}

		public override void UpdateRowProperties(int position, RowProperties rowProps, int fields)
		{
			RowProperties rowProperties = this.m_RowsData.RowsData[position].RowProperties;
			// Skips the copy when the caller passes the stored instance back, as after
			// ToRowProperties; otherwise only the fields selected by fields are copied.
			if (rowProperties != rowProps)
			{
				rowProperties.Copy(rowProps, fields);
			}
		}

		public override int GetRowXfIndex(int position)
		{
			return this.m_RowsData.RowsData[position].RowProperties.XfIndex;
		}

		public override void SetRowXfIndex(int position, int xfIndex)
		{
			this.m_RowsData.RowsData[position].RowProperties.XfIndex = xfIndex;
		}

		public override byte GetRowOption(int position, int optionIndex)
		{
			// optionIndex 0 selects OptionCommon; any other value selects OptionExt.
			if (optionIndex == 0)
			{
				return this.m_RowsData.RowsData[position].RowProperties.OptionCommon;
			}
			return this.m_RowsData.RowsData[position].RowProperties.OptionExt;
		}

		public override void SetRowOption(int position, int optionIndex, byte optValue)
		{
			if (optionIndex == 0)
			{
				this.m_RowsData.RowsData[position].RowProperties.OptionCommon = optValue;
				return;
			}
			this.m_RowsData.RowsData[position].RowProperties.OptionExt = optValue;
		}

		public override int GetRowRawHeight(int position)
		{
			return (int)this.m_RowsData.RowsData[position].RowProperties.RawHeight;
		}

		public override void SetRowRawHeight(int position, int rawHeight)
		{
			// RawHeight is a short, so the cast keeps only the low 16 bits of rawHeight.
			this.m_RowsData.RowsData[position].RowProperties.RawHeight = (short)rawHeight;
		}

		public override bool CachePreferred
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Backing row store; every position argument in this class indexes its RowsData array.
		/// </summary>
		private readonly RowCollectionImplList.RowsDataImplWithList m_RowsData;

		[CXXRawPointerMember]
		private readonly FormulaPool FormulaPool;

		/// <summary>
		/// Replaced by OnStringPoolChanged; views read it through m_Rows at call time, so they use
		/// the new pool without being rebuilt.
		/// </summary>
		[CXXRawPointerMember]
		private IStringPool m_StringPool;

		private int InitCellCapacity;

		/// <summary>
		/// View over one row record: cell operations act directly on RowData, and m_RowPos keeps
		/// the position that record held in the owning collection.
		/// </summary>
		private class RowImplList : AbstractRow
		{
			/// <summary>
			/// Creates a fresh record that is in no collection yet and holds rowProps by reference.
			/// </summary>
			internal RowImplList(RowCollectionImplList rows, int rowPos, RowProperties rowProps, int capacity)
			{
				this.m_Rows = rows;
				this.m_RowPos = rowPos;
				this.RowData = new RowCollectionImplList.RowDataImplWithList(rowProps, capacity);
			}

			internal RowImplList(RowCollectionImplList rows, int rowPos, RowCollectionImplList.RowDataImplWithList rowData)
			{
				this.m_Rows = rows;
				this.m_RowPos = rowPos;
				this.RowData = rowData;
			}

			public override int Capacity
			{
				get
				{
					return this.RowData.CellsData.Length;
				}
			}

			public override int Count
			{
				get
				{
					return this.RowData.InnerCount;
				}
			}

			public override int GetPosition(int id)
			{
				return CollectionUtil.BinarySearch(this.RowData, id, -1);
			}

			public override int GetPosition(int id, int rawPos)
			{
				return CollectionUtil.BinarySearch(this.RowData, id, rawPos);
			}

			public override int GetPosition(int id, int lowPos, int highPos)
			{
				return this.RowData.GetPosition(id, lowPos, highPos);
			}

			public override bool IsValidPosition(int pos)
			{
				return pos > -1 && pos < this.RowData.InnerCount;
			}

			public override int SyncPosition(int id, int rawPos)
			{
				return CollectionUtil.BinarySearch(this.RowData, id, rawPos);
			}

			public override int GetSequencePosition(int sn)
			{
				return sn;
			}

			public override int GetPositionSequence(int position)
			{
				return position;
			}

			public override int GetAdjacentPosition(int position, bool reversed)
			{
				return this.RowData.GetAdjacentPosition(position, reversed);
			}

			public override IPositionEnumerator GetPositionEnumerator()
			{
				return this.RowData.GetPositionEnumerator(this);
			}

			public override IPositionEnumerator GetPositionEnumeratorBetweenPosition(int startPosition, int endPosition, bool reversed)
			{
				return this.RowData.GetPositionEnumeratorBetweenPosition(this, startPosition, endPosition, reversed);
			}

			public override void EnsureCapacity(int count)
			{
				this.RowData.EnsureCapacity(count);
			}

			public override void Remove(int position, int count)
			{
				this.RowData.Remove(position, count);
			}

			public override int RemoveBetweenPosition(int startPosition, int endPosition)
			{
				return this.RowData.RemoveBetweenPosition(startPosition, endPosition);
			}

			public override int GetCountBetweenPosition(int startPosition, int endPosition)
			{
				return this.RowData.GetCountBetweenPosition(startPosition, endPosition);
			}

			public override void Clear(int initCapacity)
			{
				this.RowData.Clear(initCapacity);
			}

			public override bool Trim(int limit, int expandSize)
			{
				return this.RowData.Trim(limit, expandSize);
			}

			public override int GetIdByPosition(int position)
			{
				// The id of a cell is its Column, the key of the binary searches within the row.
				return (int)this.RowData.CellsData[position].Column;
			}

			public override void ShiftIdFromPosition(int position, int offset)
			{
				// Column is updated as a short, so offset is cut to 16 bits before it is added;
				// cells before position keep their column.
				while (position < this.RowData.InnerCount)
				{
					this.RowData.CellsData[position].Column += (short)offset;
					position++;
				}
			}

			public override int InsertCell(int position, CellData celldata)
			{
				// The inserted cell is a clone, so later changes to celldata do not reach the row.
				return this.RowData.InsertValue(position, new CellData(celldata));
			}

			public override int InsertCells(int position, CellData[] cellsdata, int offset, int count)
			{
				// Unlike InsertCell, the given array is passed on as it is, without cloning each
				// CellData.
				return this.RowData.InsertValues(position, cellsdata, offset, count);
			}

			public override int InsertCells(int position, AbstractRow rowData, int srcPosition, int count, int shareMode)
			{
				if (count < 1)
				{
					return position;
				}
				// Cells from another implementation go through the base class; cells from a
				// RowImplList are taken straight from its CellData array.
				if (!(rowData is RowCollectionImplList.RowImplList))
				{
					return base.InsertCells(position, rowData, srcPosition, count, shareMode);
				}
				RowCollectionImplList.RowImplList rowImplList = (RowCollectionImplList.RowImplList)rowData;
				// When sharing, taking all of the source's cells into an empty row adopts the
				// source array itself instead of copying entries; the two rows then share one
				// array and 0 is returned.
				if ((shareMode == 2 || shareMode == 4) && count == rowImplList.RowData.InnerCount && this.RowData.InnerCount == 0)
				{
					this.RowData.CellsData = rowImplList.RowData.CellsData;
					this.RowData.InnerCount = count;
					return 0;
				}
				RowCollectionImplList.RowDataImplWithList rowData2 = this.RowData;
				int position2 = position;
				RowCollectionImplList.RowDataImplWithList rowData3 = rowImplList.RowData;
				// A negative srcPosition means start from the first source cell.
				int offset = (srcPosition < 0) ? 0 : srcPosition;
				object[] values = rowData3.CellsData;
				return rowData2.InsertValues(position2, values, offset, count);
			}

			public override int CopyCells(AbstractRow source, int shareMode)
			{
				// For another implementation, the row is emptied by resetting InnerCount and
				// refilled with all of the source's cells through the base InsertCells.
				if (!(source is RowCollectionImplList.RowImplList))
				{
					this.RowData.InnerCount = 0;
					return base.InsertCells(0, source, -1, source.Count, shareMode);
				}
				return this.CopyCells((RowCollectionImplList.RowImplList)source, shareMode);
			}

			/// <summary>
			/// Makes this row hold the same cells as impl and returns 0 on every path. Copying a
			/// record onto itself does nothing; share modes 2 and 4 adopt impl's array; when both
			/// already use the same array, only InnerCount is synced; otherwise the row is emptied
			/// and impl's cell entries are inserted from position 0.
			/// </summary>
			public int CopyCells(RowCollectionImplList.RowImplList impl, int shareMode)
			{
				if (impl.RowData == this.RowData)
				{
					return 0;
				}
				if (shareMode == 2 || shareMode == 4)
				{
					this.RowData.CellsData = impl.RowData.CellsData;
					this.RowData.InnerCount = impl.RowData.InnerCount;
				}
				else if (this.RowData.CellsData != impl.RowData.CellsData)
				{
					this.RowData.InnerCount = 0;
					RowCollectionImplList.RowDataImplWithList rowData = this.RowData;
					int position = 0;
					RowCollectionImplList.RowDataImplWithList rowData2 = impl.RowData;
					int offset = 0;
					object[] values = rowData2.CellsData;
					rowData.InsertValues(position, values, offset, impl.RowData.InnerCount);
				}
				else
				{
					this.RowData.InnerCount = impl.RowData.InnerCount;
				}
				return 0;
			}

			public override int GetXfIndexByPosition(int position)
			{
				return this.RowData.CellsData[position].XfIndex;
			}

			public override void UpdateXfIndexByPosition(int position, int xf)
			{
				this.RowData.CellsData[position].XfIndex = xf;
			}

			public override RawCellValueType GetTypeByPosition(int position)
			{
				return this.RowData.CellsData[position].RawType;
			}

			public override object GetValueByPosition(int position)
			{
				return this.RowData.CellsData[position].Value;
			}

			public override void UpdateValueByPosition(int position, CellData celldata)
			{
				// Copies celldata into the stored cell with field mask 4, skipping the copy when
				// celldata is that stored cell.
				CellData cellData = this.RowData.CellsData[position];
				if (cellData != celldata)
				{
					cellData.Copy(celldata, 4);
				}
			}

			/// <summary>
			/// Returns the pool index behind a String value (RefString.Index) or a Formula value
			/// (FormulaCell.Index), and -1 for every other value type; UpdateValueIndexByPosition
			/// is the reverse lookup.
			/// </summary>
			public override int GetValueIndexByPosition(int position)
			{
				int result = -1;
				switch (this.RowData.CellsData[position].RawType)
				{
				case RawCellValueType.String:
					result = ((RefString)this.RowData.CellsData[position].Value).Index;
					break;
				case RawCellValueType.Formula:
					result = ((FormulaCell)this.RowData.CellsData[position].Value).Index;
					break;
				}
				return result;
			}

			public override void UpdateValueIndexByPosition(int position, int indexValue)
			{
				// Replaces the value by the pool object at indexValue, the string pool's SST entry
				// for strings or the formula pool entry for formulas; cells of other types are
				// left unchanged.
				switch (this.RowData.CellsData[position].RawType)
				{
				case RawCellValueType.String:
					this.RowData.CellsData[position].Value = this.m_Rows.m_StringPool.GetBySST(indexValue);
					break;
				case RawCellValueType.Formula:
					this.RowData.CellsData[position].Value = this.m_Rows.FormulaPool[indexValue];
					break;
				}
			}

			public override CellData ValueToCellData(int position, CellData celldata)
			{
				// Returns the stored CellData instance and ignores celldata, so edits to the
				// result change the row.
				return this.RowData.CellsData[position];
			}

			public override CellData ToCellData(int position, CellData celldata, int fields)
			{
				// As with ValueToCellData, the live cell is returned, and celldata and fields are
				// ignored.
				return this.RowData.CellsData[position];
			}

			public override void UpdateCellData(int position, CellData celldata, int fields)
			{
				CellData cellData = this.RowData.CellsData[position];
				if (celldata != cellData)
				{
					cellData.Copy(celldata, fields);
				}
			}

			/// <summary>
			/// Constant true for this implementation, matching that string and formula values are
			/// held as pool objects and cells as CellData instances.
			/// </summary>
			public override bool HasPooledString
			{
				get
				{
					return true;
				}
			}

			public override bool HasPooledFormula
			{
				get
				{
					return true;
				}
			}

			public override bool HasCellDataObject
			{
				get
				{
					return true;
				}
			}

			public override int RowIndex
			{
				get
				{
					return this.RowData.RowProperties.RowIndex;
				}
			}

			public override int RowXfIndex
			{
				get
				{
					return this.RowData.RowProperties.XfIndex;
				}
				set
				{
					this.RowData.RowProperties.XfIndex = value;
				}
			}

			public override byte GetRowOption(int optionIndex)
			{
				if (optionIndex == 0)
				{
					return this.RowData.RowProperties.OptionCommon;
				}
				return this.RowData.RowProperties.OptionExt;
			}

			public override void SetRowOption(int optionIndex, byte option)
			{
				if (optionIndex == 0)
				{
					this.RowData.RowProperties.OptionCommon = option;
					return;
				}
				this.RowData.RowProperties.OptionExt = option;
			}

			public override int RowRawHeight
			{
				get
				{
					return (int)this.RowData.RowProperties.RawHeight;
				}
				set
				{
					this.RowData.RowProperties.RawHeight = (short)value;
				}
			}

			public override bool TrimSequentially(int limit, int expandCount)
			{
				return this.RowData.Trim(limit, expandCount);
			}

			public override RowProperties ToRowProperties(RowProperties rowProps, int fields)
			{
				// If rowProps is the stored instance, it is returned as it is; otherwise the
				// selected fields are copied into rowProps, but the stored instance is what is
				// returned.
				if (rowProps == this.RowData.RowProperties)
				{
					return rowProps;
				}
				rowProps.Copy(this.RowData.RowProperties, fields);
				return this.RowData.RowProperties;
			}

			public override void UpdateRowProperties(RowProperties rowProps, int fields)
			{
				if (rowProps != this.RowData.RowProperties)
				{
					this.RowData.RowProperties.Copy(rowProps, fields);
				}
			}

			public override object GetCacheData()
			{
				// The record itself serves as cache data; GetRowByCachedData turns it back into a
				// view.
				return this.RowData;
			}

			public override int Sync()
			{
				// Finds the row again by its RowIndex, starting from the last known position, and
				// rebinds RowData to the record now stored there, which can be another object if
				// the collection replaced it; a negative result leaves RowData as it was and is
				// returned.
				this.m_RowPos = this.m_Rows.SyncPosition(this.RowData.RowProperties.RowIndex, this.m_RowPos);
				if (this.m_RowPos > -1)
				{
					this.RowData = this.m_Rows.m_RowsData.RowsData[this.m_RowPos];
				}
				return this.m_RowPos;
			}

			public override void SyncData(int rowDataPos)
			{
				// Binds the view to the record at rowDataPos without a search, so rowDataPos must
				// be a valid position.
				this.m_RowPos = rowDataPos;
				this.RowData = this.m_Rows.m_RowsData.RowsData[this.m_RowPos];
			}

			public override void SyncData()
			{
			}

			[CXXRawPointerMember]
			private RowCollectionImplList m_Rows;

			internal RowCollectionImplList.RowDataImplWithList RowData;

			private int m_RowPos;
		}

		/// <summary>
		/// Array of row records keyed by RowIndex, which gives the list logic of
		/// AbstractCellsDataListImpl its typed buffer.
		/// </summary>
		private class RowsDataImplWithList : AbstractCellsDataListImpl
		{
			/// <summary>
			/// The base class reads and replaces the buffer as object[]; the setter casts it back,
			/// which works because CreateBuffer builds arrays of row records.
			/// </summary>
			protected override object[] ListBuffer
			{
				get
				{
					return this.RowsData;
				}
				set
				{
					this.RowsData = (RowCollectionImplList.RowDataImplWithList[])value;
				}
			}

			internal RowsDataImplWithList(int capacity)
			{
				this.RowsData = new RowCollectionImplList.RowDataImplWithList[capacity];
			}

			/// <summary>
			/// Clones source with the same array length and InnerCount; slots past InnerCount stay
			/// null, and each used slot gets a deep copy rebound to sp and fp.
			/// </summary>
			internal RowsDataImplWithList(RowCollectionImplList.RowsDataImplWithList source, IStringPool sp, FormulaPool fp)
			{
				this.InnerCount = source.InnerCount;
				this.RowsData = new RowCollectionImplList.RowDataImplWithList[source.RowsData.Length];
				if (this.InnerCount <= 0)
				{
					return;
				}
				for (int i = this.InnerCount - 1; i > -1; i--)
				{
					this.RowsData[i] = new RowCollectionImplList.RowDataImplWithList(source.RowsData[i], sp, fp);
				}
			}

			public override int GetIndex(int position)
			{
				return this.RowsData[position].RowProperties.RowIndex;
			}

			protected override object[] CreateBuffer(int capacity)
			{
				return new RowCollectionImplList.RowDataImplWithList[capacity];
			}

			internal RowCollectionImplList.RowDataImplWithList[] RowsData;
		}

		/// <summary>
		/// One row: its RowProperties plus the array of CellData in column order, with InnerCount
		/// cells in use.
		/// </summary>
		private class RowDataImplWithList : AbstractCellsDataListImpl
		{
			/// <summary>
			/// props is stored by reference; InsertRow clones it before it gets here.
			/// </summary>
			internal RowDataImplWithList(RowProperties props, int capacity)
			{
				this.RowProperties = props;
				this.CellsData = new CellData[capacity];
			}

			/// <summary>
			/// Deep copy: RowProperties and each used CellData are cloned, then formula and string
			/// values are replaced by the entries with the same index in fp and sp.
			/// </summary>
			internal RowDataImplWithList(RowCollectionImplList.RowDataImplWithList source, IStringPool sp, FormulaPool fp)
			{
				this.RowProperties = new RowProperties(source.RowProperties);
				this.CellsData = new CellData[source.CellsData.Length];
				this.InnerCount = source.InnerCount;
				if (this.InnerCount <= 0)
				{
					return;
				}
				for (int i = this.InnerCount - 1; i > -1; i--)
				{
					CellData cellData = new CellData(source.CellsData[i]);
					this.CellsData[i] = cellData;
					if (cellData.RawType == RawCellValueType.Formula)
					{
						cellData.Value = fp[((FormulaCell)cellData.Value).Index];
					}
					else if (cellData.RawType == RawCellValueType.String)
					{
						cellData.Value = sp.GetBySST(((RefString)cellData.Value).Index);
					}
				}
			}

			/// <summary>
			/// Column of the cell at position, the key used by the binary search within the row.
			/// </summary>
			public override int GetIndex(int position)
			{
				return (int)this.CellsData[position].Column;
			}

			protected override object[] ListBuffer
			{
				get
				{
					return this.CellsData;
				}
				set
				{
					this.CellsData = (CellData[])value;
				}
			}

			protected override object[] CreateBuffer(int capacity)
			{
				return new CellData[capacity];
			}

			/// <summary>
			/// Builds a summary of the row: index, XF, explicit and hidden flags, raw height, then
			/// the cell columns. Up to five columns are listed in full; more are shortened to the
			/// first three and the last, so columns 0,2,5,7,9,11 print as Cell[0,2,5,...,11].
			/// </summary>
			public override string ToString()
			{
				StringBuilder builder = new StringBuilder();
				builder.Append("Row-");
				builder.Append(PalFormatter.IntToStr(this.RowProperties.RowIndex));
				builder.Append(": ");
				builder.Append(": XF=");
				builder.Append(PalFormatter.IntToStr(this.RowProperties.XfIndex));
				builder.Append("; Explicit=");
				builder.Append(this.RowProperties.IsRowExplicit);
				builder.Append("; Hidden=");
				builder.Append(this.RowProperties.IsRowHidden);
				builder.Append("; Twips=");
				builder.Append(PalFormatter.IntToStr((int)this.RowProperties.RawHeight));
				int count = this.InnerCount;
				if (count == 0)
				{
					builder.Append("; NoCell");
				}
				else if (count >= 1 && count <= 5)
				{
					builder.Append("; Cell[");
					for (int i = 0; i < count; i++)
					{
						if (i > 0)
						{
							builder.Append(',');
						}
						builder.Append(PalFormatter.IntToStr(this.GetIndex(i)));
					}
					builder.Append(']');
				}
				else
				{
					builder.Append("; Cell[");
					builder.Append(PalFormatter.IntToStr(this.GetIndex(0)));
					builder.Append(',');
					builder.Append(PalFormatter.IntToStr(this.GetIndex(1)));
					builder.Append(',');
					builder.Append(PalFormatter.IntToStr(this.GetIndex(2)));
					builder.Append(",...,");
					builder.Append(PalFormatter.IntToStr(this.GetIndex(count - 1)));
					builder.Append(']');
				}
				return builder.ToString();
			}

			internal RowProperties RowProperties;

			internal CellData[] CellsData;
		}
	}
}
