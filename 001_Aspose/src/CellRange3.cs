/*
 * Represents a rows-by-columns range in which only the position (row, column) holds the stored
 * value, and every other position reads as the base-class value thj. Slicing and reshaping return
 * a smaller CellRange3 with row and column rebased when the slice still contains that position.
 * When it doesn't, they return a BroadcastArray of thj. Bit 0x800 of layoutFlags marks the
 * position as outside the range, and UpdateValidity recomputes it. While that bit is set, lookups
 * return thj and the start accessors return -1. Bit 4096 is set by both public constructors and by
 * TryBeginEvaluation, and EndEvaluation clears it.
 */
using Aspose.Cells;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;

internal sealed class CellRange3 : CursorBase
{
 /// <summary>
 /// 值只有一个，表示整个区域只有一个值，用于公式计算。
 /// </summary>
 private readonly FormulaValue2 value;
 /// <summary>
 /// 行数。
 /// </summary>
 private readonly int rowCount;
 /// <summary>
 /// 列数。
 /// </summary>
 private readonly int columnCount;
 /// <summary>
 /// 值的位置，一行。
 /// </summary>
 private int row;
 /// <summary>
 /// 值的位置，一列。
 /// </summary>
 private int column;

 /// <summary>
 /// 构造函数
 /// </summary>
 public CellRange3(ValueKind6 layoutKind, ValueKind4 order, FormulaValue2 value, FormulaValue2 blank, int rowCount, int columnCount, int row, int column)
  : base(layoutKind, order, blank, 0, 0, false, false)
 {
  this.value = value;
  this.rowCount = rowCount;
  this.columnCount = columnCount;
  this.row = row;
  this.column = column;
  // Must run after row, column and the counts are assigned, because it compares them to set or
  // clear bit 0x800.
  this.UpdateValidity();
  this.layoutFlags |= 4096;
 }

 public CellRange3(ValueKind6 layoutKind, ValueKind4 order, FormulaValue2 value, FormulaValue2 blank, int rowCount, int columnCount, int row, int column, int originRow, int originColumn, bool rowRelative, bool columnRelative, bool spanned)
  : base(layoutKind, order, blank, originRow, originColumn, rowRelative, columnRelative)
 {
  this.value = value;
  this.rowCount = rowCount;
  this.columnCount = columnCount;
  this.row = row;
  this.column = column;
   // The spanned argument is kept only as bit 1024, which IsSpanned reads back.
   if (spanned)
       this.layoutFlags |= 1024;
  this.UpdateValidity();
  layoutFlags |= 4096;
 }
 
 /// <summary>
 /// Used by Clone and the slicing methods. The flags are taken as passed and UpdateValidity is not
 /// run, so callers rebase row and column themselves afterwards.
 /// </summary>
 private CellRange3(CellRange3 source, int flags, int rowCount, int columnCount)
  : base(source, flags)
 {

  this.rowCount = rowCount;
  this.columnCount = columnCount;
  this.value = source.value;
  this.row = source.row;
  this.column = source.column;
 }
 public override Cursor2 Clone()
 {
  return new CellRange3(this, this.layoutFlags, this.rowCount, this.columnCount);
 }
 public override Cursor2 CloneFor(EvalContext3 context)
 {
  // The context is not used, so the result is the same as Clone.
  return new CellRange3(this, this.layoutFlags, this.rowCount, this.columnCount);
 }
 public override bool IsSpanned()
 {
   return (layoutFlags & 1024) != 0;
 }
 /// <summary>
 /// 获取行数。
 /// </summary>
 public override int RowCount()
 {
  return this.rowCount;
 }
 /// <summary>
 /// 获取列数。
 /// </summary>
 public override int ColumnCount()
 {
  return this.columnCount;
 }
 /// <summary>
 /// 获取总数。
 /// </summary>
 public override int CellCount()
 {
  return this.rowCount * this.columnCount;
 }
 /// <summary>
 /// 一个值。
 /// </summary>
 public override bool IsSingleCell()
 {
  return this.rowCount == 1 && this.columnCount == 1;
 }
 /// <summary>
 /// 获取当行列数是否为1.
 /// </summary>
 public override bool IsSingleRow()
 {
  return this.rowCount == 1;
 }
 /// <summary>
 /// 获取指定行列数是否为1.
 /// </summary>
 public override bool IsSingleColumn()
 {
  return this.columnCount == 1;
 }
 public override FormulaValue2 GetCell(int rowIndex, int columnIndex)
 {
  // Only the stored position yields value. Every other position, and every position while bit
  // 0x800 is set, yields thj.
  if ((this.layoutFlags & 2048) == 0 && rowIndex == this.row && columnIndex == this.column)
  {
   return this.value;
  } return thj;
 }//end method
 public override FormulaValue2 GetCellByIndex(int index)
 {
  // The index is row-major: with 3 columns, index 7 maps to row 7 / 3 = 2 and column 7 % 3 = 1,
  // and only a match with the stored position returns value.
  if ((this.layoutFlags & 2048) != 0 || this.column != index % this.columnCount || this.row != index / this.columnCount)
  {
   return thj;
  }
  return this.value;
 }//end method
 public override void EndEvaluation()
 {
  // With bit 0x800 set the method returns early, so bit 4096 stays set.
  if ((this.layoutFlags & 2048) != 0)
  {
   return;
  } this.layoutFlags &= unchecked((int)0xffffefff);
 }
 public override bool IsBefore(int rowIndex, int columnIndex)
 {
  if ((this.layoutFlags & 2048) != 0)
  {
   return false;
  }
  // Row-major comparison that is true when the given cell is at or before the stored position, so
  // the position itself counts as before.
  if (rowIndex < this.row || (rowIndex == this.row && columnIndex <= this.column))
  {
   return true;
  }
  return false;
 }//end method
 public override bool IsBeforeIndex(int index)
 {
  if ((this.layoutFlags & 2048) != 0)
  {
   return false;
  } int rowIndex = index / this.columnCount;
  // Same test on a linear index. With 4 columns and the value at (1, 2), index 6 is row 1, column
  // 2 and gives true, while index 7 gives false.
  return rowIndex < this.row || (rowIndex == this.row && (index % this.columnCount) <= this.column);
 }
 public override bool TryBeginEvaluation()
 {
  // Works as a re-entry guard: it returns false while bit 4096 is set, otherwise sets it and
  // returns true. Because both public constructors set the bit, a new range refuses until
  // EndEvaluation has run.
  if ((this.layoutFlags & 4096) != 0)
  {
   return false;
  } this.layoutFlags |= 4096;
  return true;
 }
 public override FormulaValue2 Source()
 {
  return this.value;
 }//end method
 public override int FirstRow()
 {
  return this.row;
 }
 public override int FirstColumn()
 {
  return this.column;
 }
 public override int LinearIndex()
 {
  // Row-major index of the stored position, e.g. row 2, column 1 in a 3-column range gives 2 * 3 +
  // 1 = 7. It is not checked against bit 0x800.
  return this.row * this.columnCount + this.column;
 }
 public override Cursor2 GetRow(int index)
 {
  // A single-row range is its own row. A row that misses the stored position is all thj, so a
  // 1-by-columnCount BroadcastArray stands in for it.
  if (this.rowCount == 1) return this;
  if (index != this.row)
   return new BroadcastArray(thj, this.Layout(), this.Order(), 1, this.columnCount);
  // The row slice keeps column, rebases row to 0 and clears bits 0x300, so a later Relocate does
  // not move it.
  CellRange3 result = new CellRange3(this, layoutFlags & unchecked((int)~0x300), 1, columnCount);
  result.row = 0;
  return result;
 }
 public override Cursor2 ApplyShift(int rowIndex, int start, int count, ValueKind6 layoutKind, ValueKind4 order)
 {
  // Taking all of a single-row range only needs a layout change, and the same instance is returned
  // when layoutKind and order already match.
  if (this.rowCount == 1 && start == 0 && count == this.columnCount)
  {
   if (this.HasLayout(layoutKind, order))
   {
    return this;
   }
   return new CellRange3(this, ArrayView.ComputeLayoutFlags(this.layoutFlags, layoutKind, order), this.rowCount, this.columnCount);
  }
  // The window from start spanning count columns must hold the stored column on the stored row, or
  // the slice is all thj. E.g. column 5 with start 3 and count 4 is kept and rebased to column 5 -
  // 3 = 2.
  if (rowIndex != this.row || start > this.column || start + count <= this.column)
  {
   return new BroadcastArray(thj, layoutKind, order, 1, count);
  }
  CellRange3 result = new CellRange3(this, layoutFlags & unchecked((int)~0x300), 1, count);
  result.row = 0;
  result.column = this.column - start;
  result.SetLayout(layoutKind, order);
  return result;
 }
 public override Cursor2 GetColumn(int index)
 {
  if (this.columnCount == 1) return this;
  if (index != this.column)
   return new BroadcastArray(thj, Layout(), Order(), this.rowCount, 1);
  CellRange3 result = new CellRange3(this, layoutFlags & unchecked((int)~0x300), rowCount, 1);
  result.column = 0;
  return result;
 }
 /// <summary>
 /// Column counterpart of ApplyShift: the window runs down the rows of the stored column, and row
 /// is rebased by start.
 /// </summary>
 public override Cursor2 ApplyColumnShift(int columnIndex, int start, int count, ValueKind6 layoutKind, ValueKind4 order)
 {
  if (columnCount == 1 && start == 0 && count == this.rowCount)
  {
   if (this.HasLayout(layoutKind, order))
   {
    return this;
   }
   return new CellRange3(this, ArrayView.ComputeLayoutFlags(this.layoutFlags, layoutKind, order), this.rowCount, this.columnCount);
  }
  if (columnIndex != this.column || start > this.row || start + count <= this.row)
  {
   return new BroadcastArray(thj, layoutKind, order, count, 1);
  }
  CellRange3 result = new CellRange3(this, layoutFlags & unchecked((int)~0x300), count, 1);
  result.row = row - start;
  result.column = 0;
  result.SetLayout(layoutKind, order);
  return result;
 }
 /// <summary>
 /// 移动行列索引，用于相对引用。
 /// </summary>
 public override void Relocate(EvalContext3 context)
 {
  // Bit 0x100 enables the row adjustment and 0x200 the column adjustment. thk and thl hold the
  // context position last applied, so only the change since then is subtracted: if thk is 4 and
  // context.adrq is 6, row drops by 2.
  if ((this.layoutFlags & 0x100) != 0)
  {
   if (context.adrq != this.thk)
   {
    this.row -= (context.adrq - this.thk);
    this.thk = context.adrq;
   }
   if ((this.layoutFlags & 0x200) != 0 && context.adrr != this.thl)
   {
    this.column -= (context.adrr - this.thl);
    this.thl = context.adrr;
   } this.UpdateValidity();
   return;
  } if ((this.layoutFlags & 0x200) != 0 && context.adrr != this.thl)
  {
   this.column -= (context.adrr - this.thl);
   this.thl = context.adrr;
   this.UpdateValidity();
  }
 }
 public override bool IsRange()
 {
  return true;
 }
 public override int StartRow()
 {
  if ((this.layoutFlags & 2048) == 0)
  {
   return this.row;
  } return -1;
 }
 public override int StartRowIndex()
 {
  if ((this.layoutFlags & 2048) == 0)
  {
   return this.row;
  } return -1;
 }
 public override int StartColumn()
 {
  if ((this.layoutFlags & 2048) == 0)
  {
   return this.column;
  } return -1;
 }
 public override int StartColumnIndex()
 {
  if ((this.layoutFlags & 2048) == 0)
  {
   return this.column;
  } return -1;
 }
 public override Cursor2 Transpose()
 {
  if ((this.layoutFlags & 2048) != 0)
  {
   return new BroadcastArray(thj, this.Layout(), this.Order(), this.columnCount, this.rowCount);
  }
  // Swaps counts and coordinates, so the value at (1, 3) of a 2-by-5 range lands at (3, 1) of a
  // 5-by-2 range. An invalid position gives an all-thj BroadcastArray with swapped counts.
  CellRange3 result = new CellRange3(this, layoutFlags, columnCount, rowCount);
  result.row = this.column;
  result.column = this.row;
  return result;
 }
 public override Cursor2 Rotate180()
 {
  if ((this.layoutFlags & 2048) != 0)
  {
   return new BroadcastArray(thj, this.Layout(), this.Order(), this.rowCount, this.columnCount);
  }
  CellRange3 result = new CellRange3(this, layoutFlags, rowCount, columnCount);
  // Mirrors both coordinates: in a 3-by-4 range, (0, 1) becomes (3 - 0 - 1, 4 - 1 - 1) = (2, 2).
  result.row = this.rowCount - row - 1;
  result.column = this.columnCount - column - 1;
  return result;
 }
 public override FormulaValue2 ReadValues(double[] values, EvalContext3 context, GraphicStyleFlags flags)
 {
  // A 1-by-1 range or an invalid position skips the stored value. Without IsHidden only a count
  // comes back (NumberValue.aiuh for one cell), and with it FillFromRow reads thj for all rowCount
  // * columnCount cells.
  if ((rowCount == 1 && columnCount == 1) || (this.layoutFlags & 2048) != 0)
  {
   if (!flags.IsHidden())
   {
    if (rowCount >= 2 || columnCount >= 2)
    {
     return new NumberValue(rowCount * columnCount);
    }
    return NumberValue.aiuh;
   }
   return this.FillFromRow(values, thj, context, flags, rowCount * columnCount);
  }
  // The stored value is resolved with nql. An error result is returned only under HasBorder, with
  // a non-null GetBorderColor taking precedence; otherwise control falls through to the thj
  // handling further down.
  FormulaValue2 evaluated = this.value.nql(context);
  if (evaluated.nqn())
  {
   if (flags.HasBorder())
   {
    ErrorValue error = flags.GetBorderColor();
    if (error != null)
    {
     return error;
    } return (ErrorValue)evaluated;
   }
  }
  else
  {
   // A numeric stored value goes to its row-major slot. Under IsHidden the other slots are first
   // filled from thj's number, and the stored number is then written over its own slot.
   var number = evaluated.nqj(context, flags.GetStyle());
   if (number != null) {
    var current = number.aiuj();
    if (flags.IsHidden())
    {
     evaluated = thj.nql(context);
     if (evaluated.nqn())
     {
      if (flags.HasBorder())
      {
       ErrorValue error = flags.GetBorderColor();
       if (error != null)
       {
        return error;
       } return (ErrorValue)evaluated;
      }
     }
     else
     {
      var blankNumber = evaluated.nqj(context, flags.GetStyle());
      if (blankNumber != null) {
       int count = rowCount * columnCount;
       ArrayUtil.FillDoubles(values, 0, count, blankNumber.aiuj());
       values[row * columnCount + column] = current;
       return new NumberValue(count);
      }
      else if (flags.GetBackground() != null)
      {
       return flags.GetBackground();
      }
     }
     // Reached under IsHidden when thj neither filled the array nor produced a result. With
     // IsLocked the number goes into values[0] and NumberValue.aiuh is returned.
     if (flags.IsLocked())
     {
      values[0] = current;
      return NumberValue.aiuh;
     } return new NumberValue(rowCount * columnCount);
    } values[row * columnCount + column] = current;
    return new NumberValue(rowCount * columnCount);
   }
   if (flags.GetBackground() != null)
   {
    return flags.GetBackground();
   }
  }
  // The stored value was an error without HasBorder, or was not numeric and had no background.
  // Under IsHidden only slots other than the stored one receive thj's number.
  if (flags.IsHidden())
  {
   evaluated = thj.nql(context);
   if (evaluated.nqn())
   {
    if (flags.HasBorder())
    {
     ErrorValue error = flags.GetBorderColor();
     if (error != null)
     {
      return error;
     } return (ErrorValue)evaluated;
    }
   }
   else
   {
    var blankNumber = evaluated.nqj(context, flags.GetStyle());
    if (blankNumber != null) { 
     int count = this.rowCount * this.columnCount;
     // With IsLocked the fill covers one slot fewer and that smaller count is returned. Otherwise
     // every slot before and after the stored position is filled, e.g. in a 2-by-3 range with the
     // value at (1, 0), slot 3 is left untouched.
     if (flags.IsLocked())
     {
      count--;
      ArrayUtil.FillDoubles(values, 0, count, blankNumber.aiuj());
     }
     else
     {
      int position = row * columnCount + column;
      ArrayUtil.FillDoubles(values, 0, position, blankNumber.aiuj());
      ArrayUtil.FillDoubles(values, position + 1, count, blankNumber.aiuj());
     } return new NumberValue(count);
    }
    if (flags.GetBackground() != null)
    {
     return flags.GetBackground();
    }
   }
   if (flags.IsLocked())
   {
    return NumberValue.aiug;
   } return new NumberValue(this.rowCount * this.columnCount);
  }
  // Without IsHidden nothing is written for a non-numeric stored value, and the returned count is
  // one less under IsLocked.
  return new NumberValue(flags.IsLocked() ? this.rowCount * this.columnCount - 1 : this.rowCount * this.columnCount);
 }
 public override ErrorValue ReadGrid(double[][] values, EvalContext3 context, GraphicStyleFlags flags)
 {
  // Invalid position: without IsHidden nothing is written. With it, each of the rowCount rows is
  // filled with thj's number unless thj yields an error or a background result.
  if ((this.layoutFlags & 0x800) != 0)
  {
   if (!flags.IsHidden())
   {
    return null;
   }
   FormulaValue2 blank = thj.nql(context);
   if (blank.nqn())
   {
    if (flags.HasBorder())
    {
     ErrorValue error = flags.GetBorderColor();
     if (error != null)
     {
      return error;
     }
     return (ErrorValue)blank;
    }
   }
   else
   {
    var blankNumber = blank.nqj(context, flags.GetStyle());
    if (blankNumber != null) {
     double blankValue = blankNumber.aiuj();
     for (int i = 0; i < this.rowCount; i++)
     {
      ArrayUtil.FillDoubles(values[i], 0, columnCount, blankValue);
     }//end for
    } else if (flags.GetBackground() != null)
    {
     return flags.GetBackground();
    }
   }
   return null;
  }
  FormulaValue2 evaluated = this.value.nql(context);
  if (evaluated.nqn())
  {
   if (flags.HasBorder())
   {
    ErrorValue error = flags.GetBorderColor();
    if (error != null)
    {
     return error;
    } return (ErrorValue)evaluated;
   }
  }
  else
  {
   var number = evaluated.nqj(context, flags.GetStyle());
   if (number != null) {
    int i;
    var current = number.aiuj();
    // Under IsHidden the grid is first filled from thj, and the stored number is written to
    // values[row][column] afterwards, so the fill cannot overwrite it. A null return means no
    // error was reported.
    if (flags.IsHidden())
    {
     evaluated = thj.nql(context);
     if (evaluated.nqn())
     {
      if (flags.HasBorder())
      {
       ErrorValue error = flags.GetBorderColor();
       if (error != null)
       {
        return error;
       } return (ErrorValue)evaluated;
      }
     }
     else
     {
      var blankNumber = evaluated.nqj(context, flags.GetStyle());
      if (blankNumber != null) { 
       var blankValue = blankNumber.aiuj();
       i = 0;
       while (i < this.rowCount)
       {
        ArrayUtil.FillDoubles(values[i], 0, this.columnCount, blankValue);
        i++;
       }//end while
      }
      else if (flags.GetBackground() != null)
      {
       return flags.GetBackground();
      }
     }
    } values[this.row][this.column] = current;
   }
   else if (flags.GetBackground() != null)
   {
    return flags.GetBackground();
   }
  } return null;
 }
 private void UpdateValidity()
 {
  // Sets bit 0x800 when row or column is negative or not below its count, e.g. column 3 in a
  // 3-column range, and clears it otherwise.
  if (this.row < 0 || this.column < 0 || this.rowCount <= this.row || this.columnCount <= this.column)
  {
   this.layoutFlags |= 0x800;
   return;
  } this.layoutFlags &= unchecked((int)0xfffff7ff);
 }
}
