/*
 * Declares the contracts and enums that the cell storage layer is built on: row and cell access, a
 * row and cell data collection addressed both by id and by position, enumerators over those
 * positions, column width and style lookups, row height models with unit conversions, a space
 * allocator and a string pool. Only signatures appear here, so each behavior comes from the
 * implementing classes. Across these contracts, rows and columns are int indexes, and ranges are
 * passed as a start and an end pair. Pooled strings are reached through an int SST index that
 * yields a RefString or a plain string.
 */
using System;
using System.Text.RegularExpressions;
using System.Data.Common;
namespace Aspose.Cells.CellsSs
{
	#region class interface
	/// <summary>
	/// MoveNext returns a bool, and CurrentRow and CurrentColumn expose the current address as int
	/// row and column indexes.
	/// </summary>
	internal interface IAddressEnumerator
	{
		bool MoveNext();
		int CurrentRow
		{
			get;
		}
		int CurrentColumn
		{
			get;
		}
	}

	/// <summary>
	/// Callback for walking cells: Visit receives the row data and a position within that row, and
	/// its bool result goes back to whatever drives the walk.
	/// </summary>
	internal interface ICellVisitor
	{
		bool Visit(AbstractRow rowData, int position);
	}
	/// <summary>
	/// Gives row access over a Cells object in two forms: lightweight AbstractRow data, or Row and
	/// Cell objects. MaxCellRow and MaxDataRow are two separate row bounds. GetRowEnumerator takes
	/// a start row, an end row and a reversed flag for the direction of the walk.
	/// </summary>
	internal interface ICellsAccessor
	{
		bool IsCached
		{
			get;
		}
		Cells Cells
		{
			get;
		}
		int MaxCellRow
		{
			get;
		}
		int MaxDataRow
		{
			get;
		}
		AbstractRow GetRowData(int rowIndex);
		Row GetRow(int rowIndex);
		Cell GetCell(int rowIndex, int columnIndex);
		CellData ToCellData(int rowIndex, CellData celldata, int fields);
		RowEnumerator GetRowEnumerator(int startRow, int endRow, bool reversed);
	}
	/// <summary>
	/// Declares a collection addressed two ways, by id and by position. GetIdByPosition and the
	/// GetPosition overloads convert between the two, and the GetPosition overloads can take a raw
	/// position or a low and high position. Counts and removals work over a range given in either
	/// key, and there are calls for shifting ids, setting capacity and trimming.
	/// </summary>
	internal interface ICellsDataCollection
	{
		int Count
		{
			get;
		}
		int GetIdByPosition(int position);
		int GetPosition(int id);
		int GetPosition(int id, int rawPos);
		int GetPosition(int id, int lowPos, int highPos);
		bool IsValidPosition(int pos);
		int SyncPosition(int id, int rawPos);
		int GetSequencePosition(int sn);
		int GetPositionSequence(int pos);
		int GetAdjacentPosition(int position, bool reversed);
		/// <summary>
		/// GetPositionEnumerator has no bounds, while the two Between factories bound the walk
		/// either by positions or by ids, each with a reversed flag.
		/// </summary>
		IPositionEnumerator GetPositionEnumerator();
		IPositionEnumerator GetPositionEnumeratorBetweenPosition(int firstPosition, int lastPosition, bool reversed);
		IPositionEnumerator GetPositionEnumeratorBetweenId(int firstId, int lastId, bool reversed);
		/// <summary>
		/// Remove takes a start position and a count, while RemoveBetweenPosition and
		/// RemoveBetweenId take two bounds and return an int.
		/// </summary>
		void Remove(int position, int count);
		int RemoveBetweenPosition(int firstPosition, int lastPosition);
		int RemoveBetweenId(int firstId, int lastId);
		int GetCountBetweenPosition(int firstPosition, int lastPosition);
		int GetCountBetweenId(int firstId, int lastId);
		void ShiftIdFromPosition(int position, int offset);
		void ShiftFromId(int id, int offset);
		void Clear(int initCapacity);
		int Capacity
		{
			get;
		}
		void EnsureCapacity(int count);
		bool Trim(int limit, int expandCount);
		void OnStringPoolChanged(IStringPool np);
	}
	/// <summary>
	/// RegisterChain receives a parent listener and GetRegisterChain hands a listener back, so
	/// listeners can be linked into a parent chain.
	/// </summary>
	internal interface ICellsDataListener
	{
		void RegisterChain(ICellsDataListener parent);

		ICellsDataListener GetRegisterChain();
	}
	internal interface IColumnStyleAccessor
	{
		int GetColumnXF(int columnIndex);
	}
	internal interface IColumnVisibilityAccessor
	{
		bool IsVisible(int columnIndex);
	}
	/// <summary>
	/// Widths come in three units: characters as a double, pixels as an int and inches as a double,
	/// each for one column or for a start and end column range. GetColumnByPixelWidth and
	/// GetColumnByCharWidth take an int array and return nothing.
	/// </summary>
	internal interface IColumnWidthAccessor
	{
		bool IsVisible(int columnIndex);
		double GetColumnWidth(int columnIndex);
		int GetColumnWidthPixel(int columnIndex);
		double GetColumnWidthInch(int columnIndex);
		double GetColumnWidth(int startColumnIndex, int endColumnIndex);
		int GetColumnWidthPixel(int startColumnIndex, int endColumnIndex);
		double GetColumnWidthInch(int startColumnIndex, int endColumnIndex);
		void GetColumnByPixelWidth(int[] arrCW);
		void GetColumnByCharWidth(int[] arrCW);
	}
	/// <summary>
	/// ToInnerUnit and ToCharacters convert a width in opposite directions, between a double count
	/// of characters and an int inner unit.
	/// </summary>
	internal interface IColumnWidthModelBuilder
	{
		int ToInnerUnit(double width);
		double ToCharacters(int width);
	}
	/// <summary>
	/// Unlike IAddressEnumerator, MoveNext returns an int rather than a bool. MoveToId and
	/// MoveToPosition reposition the walk, Reset returns it to the start, and Sync takes a previous
	/// id and position.
	/// </summary>
	internal interface IPositionEnumerator
	{
		int MoveNext();
		void MoveToId(int id);
		void MoveToPosition(int pos);
		void Reset();
		void Sync(int prevId, int prevPosition);
	}
	internal interface IRowHeightAccessor
	{
		int GetRowHeightPixel(int rowIndex);
		double GetRowHeightPoint(int rowIndex);
		double GetRowHeightInch(int rowIndex);
		int GetRowHeightPixel(int startRowIndex, int endRowIndex);
		double GetRowHeightPoint(int startRowIndex, int endRowIndex);
		double GetRowHeightInch(int startRowIndex, int endRowIndex);
		void GetRowByPixelHeight(int[] arrRH);
		void GetRowByTwipsHeight(int[] arrRH);
	}
	/// <summary>
	/// Row heights are held in an int inner unit, for one row, for a start and end range, or per
	/// row into an int array.
	/// </summary>
	internal interface IRowHeightModel
	{
		int GetInnerUnitRowHeight(int rowIndex);
		int GetInnerUnitRowHeight(int startRowIndex, int endRowIndex);
		void GetRowByInnerUnitHeight(int[] arrRH);
	}
	/// <summary>
	/// Converts a raw height or a pixel count into the model unit, and from the model unit out to
	/// twips, points, inches or pixels. A twip is 1/20 of a point, so 20 twips make one point.
	/// PixelPerTwips is both readable and settable.
	/// </summary>
	internal interface IRowHeightModelBuilder
	{
		double PixelPerTwips
		{
			get;
			set;
		}
		int ToModelUnit(int rawHeight);
		int ToModelUnitByPixel(int pixel);
		int ToTwips(int modelUnit);
		double ToPoint(int modelUnit);
		double ToInch(int modelUnit);
		int ToPixel(int modelUnit);
	}
	/// <summary>
	/// Allocate takes an amount of free space and returns a bool, and AllocatedValue reports an int
	/// allocated amount.
	/// </summary>
	internal interface ISpaceAllocator
	{
		bool Allocate(int freeSpace);
		int AllocatedValue
		{
			get;
		}
	}
	internal interface IStringMatcher
	{
		bool Match(string strValue);
	}
	/// <summary>
	/// Strings are pooled under an int SST index. Lookups return either a RefString or a plain
	/// string, and strings can be added as a string or a RefString and removed by value or by
	/// index. GetCopy returns another IStringPool, and CeilingSST, TotalStringNumber (a uint) and
	/// UniqueCount are three separate counters.
	/// </summary>
	internal interface IStringPool
	{
		RefString GetBySST(int sst);
		string GetString(int sst);
		RefString AddRefString(RefString val);
		void AddReadRefString(RefString val);
		RefString CheckRefString(System.String value);
		RefString CheckRefString(RefString refString);
		RefString AddString(System.String value);
		void RemoveString(RefString value);
		void RemoveString(int sst);
		int CeilingSST
		{
			get;
		}
		uint TotalStringNumber
		{
			get;
		}
		int UniqueCount
		{
			get;
		}
		bool IsBuiltIn
		{
			get;
		}
		IStringPool GetCopy();
	}
	#endregion
	#region class normal
	/// <summary>
	/// DirectAccess is 0, and the three Immutable members are 16, 17 and 19, all with the 16 bit
	/// set. 17 adds the 1 bit, and 19 adds the 1 and 2 bits, so masking can tell them apart.
	/// </summary>
	internal enum CellsAccessorType
	{
		DirectAccess = 0,
		ImmutableInitWhenNeeded = 16,
		ImmutableFullAllRows = 17,
		ImmutableFullNonEmptyRows = 19
	}
	internal enum CellsProcessType
	{
		None,
		Loading,
		Saving,
		Calculating
	}
	/// <summary>
	/// This public enum is numbered from 0 by position, Null through Meta, so inserting a member
	/// changes the number of every later one.
	/// </summary>
	public enum RawCellValueType
	{
		Null,
		Double,
		Bool,
		Error,
		String,
		Formula,
		RK,
		Meta
	}
	/// <summary>
	/// Model unit type for RowHeightModel. 
	/// </summary>
	internal enum RowHeightModelUnitType
	{
		/// <summary>
		/// Inner unit with 1/256 pixel, default. No longer supported.
		/// </summary>
		Pixel,
		/// <summary>
		/// Inner unit with 1/20 point, 
		/// </summary>
		Point,
		/// <summary>
		/// Inner unit with combined unit of Point(1/20 point for height part) and Pixel(1/256 pixel for pixels part), 
		/// The  height part is stored in high 4 bytes, the pixel part in low 4 bytes.
		/// </summary>
		Combined
	}
	internal enum RowOptionType
	{
		RawHeight,
		XF,
		RawOptions
	}
	#endregion
}
