/// <summary>
/// Presents a source Cursor2 as a grid of columnCount × rowCount cells. sourceColumns takes
/// source.Rows() and sourceRows takes source.Columns(). Reads within those limits pass through
/// buns; a single cell beyond them returns bunt, and a whole line beyond them becomes a
/// BroadcastArray of ErrorValue.agrx. Lines cut short are handed, with their requested length, to
/// ArrayFormulaHelpers.bqoc.
/// </summary>
abstract class TiledGrid : IndexedShape
{
 protected readonly int sourceColumns;
 protected readonly int sourceRows;
 protected readonly int columns;
 protected readonly int rows;
 protected int minimumColumn;
 protected int minimumRow;
 public TiledGrid(ValueKind6 layout, ValueKind4 order, Cursor2 source, FormulaValue2 fill, int columnCount, int rowCount) : base(layout, order, source, fill)
 {
  sourceColumns = source.Rows();
  sourceRows = source.Columns();
  columns = columnCount;
  rows = rowCount;
 }
 protected TiledGrid(int flags, Cursor2 source, FormulaValue2 fill, int columnCount, int rowCount) : base(flags, source, fill)
 {
  columns = columnCount;
  rows = rowCount;
  sourceColumns = source.Rows();
  sourceRows = source.Columns();
 }
#region Cursor2 Members
 override public FormulaValue2 GetCell(int row, int column)
 {
  if (row>=sourceColumns||column>=sourceRows)
  {
   return this.bunt;
  }
  return this.buns.GetElement(row, column);
 }
 override public bool GetCellByIndex(int index)
 {
  // A flat index maps row-major over GetRowCount(): with 3 rows, index 7 gives row 2, column 1.
  // GetEndIndex applies the same mapping in reverse to atek and atel.
  int row=index/this.GetRowCount();
  int column=index%this.GetRowCount();
  return HasElement(row, column);
 }
 override public int GetColumnCount()
 {
  return this.columns;
 }
 override public int GetRowCount()
 {
  return this.rows;
 }
 override public int GetCellCount()
 {
  return this.columns*this.rows;
 }
 override public int GetEndIndex()
 {
  int index=this.atek*this.GetRowCount()+this.atel;
  return index;
 }
 override public Cursor2 GetColumn(int index)
 {
  if (index>=this.sourceColumns)
  {
   return new BroadcastArray(ErrorValue.agrx, Layout(), Order(), 1, rows);
  }
  return ArrayFormulaHelpers.bqoc(this.Layout(), this.Order(), this.buns.Row(index), this.rows);
 }
 override public Cursor2 GetColumnRange(int row, int column, int count, ValueKind6 layout, ValueKind4 order)
 {
  if (row>=this.sourceColumns||column>=this.sourceRows)
  {
   return new BroadcastArray(ErrorValue.agrx, layout, order, 1, count);
  }
  // Example: with sourceRows 5, column 3 and count 4, the 2 available source values are read and
  // passed to bqoc with count 4.
  if (column+count<=this.sourceRows)
  {
   return this.buns.RowRangeWith(row, column, count, layout, order);
  }
  return ArrayFormulaHelpers.bqoc(layout, order, this.buns.RowRange(row, column, this.sourceRows-column), count);
 }
 override public Cursor2 GetRow(int index)
 {
  if (index>=this.sourceRows)
  {
   return new BroadcastArray(ErrorValue.agrx, this.Layout(), this.Order(), columns, 1);
  }
  return ArrayFormulaHelpers.bqoc(this.Layout(), this.Order(), this.buns.Column(index), columns);
 }
 override public Cursor2 GetRowRange(int row, int column, int count, ValueKind6 layout, ValueKind4 order)
 {
  // Mirrors GetColumnRange with the limits swapped: row is checked against sourceRows, and column
  // plus count against sourceColumns.
  if (row>=this.sourceRows||column>=this.sourceColumns)
  {
   return new BroadcastArray(ErrorValue.agrx, layout, order, count, 1);
  }
  if (column+count<=this.sourceColumns)
  {
   return this.buns.ColumnRangeWith(row, column, count, layout, order);
  }
  return ArrayFormulaHelpers.bqoc(layout, order, this.buns.ColumnRange(row, column, this.sourceColumns-column), count);
 }

#endregion
}
