/*
 * Holds six internal types: a cursor that walks two formula operands together over a grid, a fixed
 * two-byte tagged block, a set of cipher parameter presets, a token-driven message reader, a style
 * collection, and a staged password-based key exchange client. GridSelection reads its operands'
 * shapes once into orientation bits of layoutFlags; HasElement and MoveNext then move the left
 * operand, then the right, and make the earlier of the two positions current. The key exchange
 * client keeps one state number that only grows, so its methods must be called in a fixed order,
 * and it wipes secret values as soon as no later step needs them.
 */
using System;
using System.Collections;
using System.CodeDom.Compiler;
using System.Data;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Security;
using System.IO;
using System.Text;
using System.Web;
using System.Xml.Serialization;
using System.Runtime;
using System.Security.Cryptography;

/// <summary>
/// Walks left and right in row-major order over a rowCount by columnCount grid. Bits 4096 and 8192
/// of layoutFlags mean the left operand is looked up by column only or by row only, and bits 16384
/// and 32768 mean the same for the right. Bits 512 and 1024 mean left or right still has entries,
/// and bits 128 and 256 mean left or right sits exactly on the current cell.
/// </summary>
internal sealed class GridSelection : RangeBase2
{
    private readonly int rowCount;
    
    private readonly int columnCount;
    
    /// <summary>
    /// currentRow and currentColumn are the cell this cursor reports. They are (-1, columnCount)
    /// before the first step and (rowCount, columnCount) for a moment inside MoveNext while the
    /// earlier operand is chosen.
    /// </summary>
    private int currentRow;
    
    private int currentColumn;
    
    /// <summary>
    /// ClassifyOperands reads left and right, so it can only run after the base constructor has
    /// stored the operands.
    /// </summary>
    public GridSelection(ValueKind6 kind, ValueKind4 valueKind, Cursor2 first, Cursor2 second, ICursorSet cursorSet, EvalContext3 evalContext, int rows, int columns) : 
            base(kind, valueKind, first, second, cursorSet, evalContext)
    {
        // Starting one row above the grid and one past the last column makes the first MoveNext
        // wrap. With 3 columns, column 3 + 1 = 4 is at least 3, so the walk goes to row -1 + 1 =
        // 0, column 0.
        this.currentRow = -1;
        this.currentColumn = columns;
        this.rowCount = rows;
        this.columnCount = columns;
        this.ClassifyOperands();
    }
    
    /// <summary>
    /// Copies the source's flags and position but takes new operands and sizes. AsRowMajor and
    /// AsColumnMajor Reset the copy, while Diagonal returns it still at the copied position.
    /// </summary>
    private GridSelection(GridSelection source, Cursor2 first, Cursor2 second, int rows, int columns) : 
            base(source, source.layoutFlags, first, second)
    {
        this.rowCount = rows;
        this.columnCount = columns;
        this.currentRow = source.currentRow;
        this.currentColumn = source.currentColumn;
    }
    
    /// <summary>
    /// Splits a row-major linear index into row and column of the given cursor. With 4 columns,
    /// index 9 gives row 2, column 1. A columnCount of 0 would throw DivideByZeroException.
    /// </summary>
    protected override FormulaValue2 ResolveCell(Cursor2 cursor, int index)
    {
        return cursor.GetElement((index / this.columnCount), (index % this.columnCount));
    }
    
    /// <summary>
    /// Rebuilds the four orientation bits from the operands' vector shapes. The left checks win:
    /// when both operands are column vectors only 4096 is set and the right is walked as a full
    /// grid, and the same holds for two row vectors. When neither operand is a vector, all four
    /// bits stay clear.
    /// </summary>
    private void ClassifyOperands()
    {
        // -61441 is ~0xF000, which clears bits 4096, 8192, 16384 and 32768, so an earlier
        // classification cannot linger after the layout changes. All other bits are kept.
        this.layoutFlags = (this.layoutFlags & -61441);
        if (left.IsColumnVector())
        {
            if (right.IsRowVector())
            {
                // 36864 is 4096 | 32768: the left operand is looked up by column and the right by
                // row.
                this.layoutFlags = (this.layoutFlags | 36864);
                return;
            }
            this.layoutFlags = (this.layoutFlags | 4096);
            return;
        }
        if (left.IsRowVector())
        {
            if (right.IsColumnVector())
            {
                // 24576 is 8192 | 16384: the left operand is looked up by row and the right by
                // column.
                this.layoutFlags = (this.layoutFlags | 24576);
                return;
            }
            this.layoutFlags = (this.layoutFlags | 8192);
            return;
        }
        if (right.IsColumnVector())
        {
            this.layoutFlags = (this.layoutFlags | 16384);
            return;
        }
        if (right.IsRowVector())
        {
            this.layoutFlags = (this.layoutFlags | 32768);
            return;
        }
    }
    
    /// <summary>
    /// Wraps the Diagonal views of both operands, passing this.context to each, and keeps the grid
    /// size and copied position. There is no reclassification and no Reset.
    /// </summary>
    public override Cursor2 Diagonal(EvalContext3 evalContext)
    {
        return new GridSelection(this, this.left.Diagonal(this.context), this.right.Diagonal(this.context), this.rowCount, 
                this.columnCount);
    }
    
    /// <summary>
    /// Row and column counts are swapped here, so the operands' vector shapes can change.
    /// ClassifyOperands therefore runs again before Reset, so that the new bits drive the walk.
    /// </summary>
    public override Cursor2 AsRowMajor()
    {
        GridSelection result = new GridSelection(this, this.left.AsRowMajor(), this.right.AsRowMajor(), this.columnCount, this.rowCount);
        result.ClassifyOperands();
        result.Reset();
        return result;
    }
    
    /// <summary>
    /// The sizes and orientation bits are kept as copied; only the position is reset.
    /// </summary>
    public override Cursor2 AsColumnMajor()
    {
        GridSelection result = new GridSelection(this, this.left.AsColumnMajor(), this.right.AsColumnMajor(), this.rowCount, this.columnCount);
        result.Reset();
        return result;
    }
    
    /// <summary>
    /// Seeks to (row, column) and returns true when either operand has a value there. The left
    /// operand is tried first; on success it sets 640 (512 | 128) and the current cell comes from
    /// left's position. The right operand then sets 1024 and merges its position through one of the
    /// UpdateFromRight methods, which keep the earlier cell. The method returns false only when
    /// neither operand matched.
    /// </summary>
    public override bool HasElement(int row, int column)
    {
        // Already on this cell, so the flags and currentValue from the last seek still hold and
        // nothing is recomputed.
        if (((row == this.currentRow) 
                    && (column == this.currentColumn)))
        {
            return true;
        }
        // The cached value is dropped because the position may move below.
        this.currentValue = null;
        if ((this.layoutFlags & 4096) != 0)
        {
            // The left operand repeats on every row, so only the column is sought in it and the
            // row is taken from the request.
            if (this.left.HasIndex(column))
            {
                this.layoutFlags = (this.layoutFlags | 640);
                this.currentRow = row;
                this.currentColumn = this.left.CurrentColumn();
            }
            else
            {
                // -641 clears 512 and 128: the left operand has nothing here.
                this.layoutFlags = (this.layoutFlags& -641);
            }
        }
        else
        {
            if ((this.layoutFlags & 8192) != 0)
            {
                // The left operand repeats across every column, so only the row is sought in it
                // and the column is taken from the request.
                if (this.left.HasIndex(row))
                {
                    this.layoutFlags = (this.layoutFlags | 640);
                    this.currentRow = this.left.CurrentRow();
                    this.currentColumn = column;
                }
                else
                {
                    this.layoutFlags = (this.layoutFlags& -641);
                }
            }
            else
            {
                if (this.left.HasElement(row, column))
                {
                    this.layoutFlags = (this.layoutFlags | 640);
                    this.currentRow = this.left.CurrentRow();
                    this.currentColumn = this.left.CurrentColumn();
                }
                else
                {
                    this.layoutFlags = (this.layoutFlags& -641);
                }
            }
        }
        if ((this.layoutFlags & 16384) != 0)
        {
            // The right operand is looked up by column alone, on the requested row.
            if (this.right.HasIndex(column))
            {
                this.layoutFlags = (this.layoutFlags | 1024);
                this.UpdateFromRightAtRow(row);
            }
            else
            {
                // Right has nothing at or after this column, but left landed on a later row. Right
                // is restarted and its first entry is merged against that later row, because a
                // by-column operand repeats on every row.
                if ((this.currentRow > row))
                {
                    this.right.Reset();
                    this.SetFlag(1024, this.right.MoveNext());
                    if ((this.layoutFlags & 1024) != 0)
                    {
                        this.UpdateFromRightAtRow(this.currentRow);
                    }
                    else
                    {
                        this.layoutFlags = (this.layoutFlags& -257);
                    }
                }
                else
                {
                    // -257 clears 256. If left is not on the cell either (128 clear), there is no
                    // value and the seek fails.
                    this.layoutFlags = (this.layoutFlags& -257);
                    if ((this.layoutFlags & 128) == 0)
                    {
                        return false;
                    }
                }
            }
        }
        else
        {
            if ((this.layoutFlags & 32768) != 0)
            {
                // Bit 1024 follows whether the by-row right operand has the requested row.
                this.SetFlag(1024, this.right.HasIndex(row));
                if ((this.layoutFlags & 1024) != 0)
                {
                    this.UpdateFromRightAtColumn(column);
                }
                else
                {
                    this.layoutFlags = (this.layoutFlags& -257);
                    if ((this.layoutFlags & 128) == 0)
                    {
                        return false;
                    }
                }
            }
            else
            {
                // Neither operand is a vector, so both coordinates are sought in right.
                if (this.right.HasElement(row, column))
                {
                    this.layoutFlags = (this.layoutFlags | 1024);
                    this.UpdateFromRight();
                }
                else
                {
                    // -1281 clears 1024 and 256 together, marking right as having nothing here.
                    this.layoutFlags = (this.layoutFlags& -1281);
                    if ((this.layoutFlags & 128) == 0)
                    {
                        return false;
                    }
                }
            }
        }
        return true;
    }
    
    /// <summary>
    /// Merges right's position, taken as (row, right's column), for a by-column right operand. If
    /// left is not on the cell, right's position is taken outright. Otherwise the earlier cell in
    /// row-major order wins. For example, with left at (2, 5) and row 2 with right's column 3, the
    /// cell becomes (2, 3), 256 is set and 128 is cleared.
    /// </summary>
    private void UpdateFromRightAtRow(int row)
    {
        if ((this.layoutFlags & 128) != 0)
        {
            // Left is on a later row than this row, so right's cell comes first and replaces it.
            if ((this.currentRow > row))
            {
                this.layoutFlags = (this.layoutFlags& -129);
                this.layoutFlags = (this.layoutFlags | 256);
                this.currentRow = row;
                this.currentColumn = this.right.CurrentColumn();
                return;
            }
            // Same row: equal columns mark both operands as present, a smaller column moves the
            // cell to right, and a larger column leaves right ahead with 256 clear.
            int column = this.right.CurrentColumn();
            if ((column == this.currentColumn))
            {
                this.layoutFlags = (this.layoutFlags | 256);
                return;
            }
            else
            {
                if ((column < this.currentColumn))
                {
                    this.layoutFlags = (this.layoutFlags& -129);
                    this.layoutFlags = (this.layoutFlags | 256);
                    this.currentColumn = column;
                    return;
                }
                this.layoutFlags = (this.layoutFlags& -257);
                return;
            }
        }
        this.layoutFlags = (this.layoutFlags | 256);
        this.currentRow = row;
        this.currentColumn = this.right.CurrentColumn();
    }
    
    /// <summary>
    /// The same merge for a by-row right operand, whose position is (right's row, the given
    /// column). On the same row, right covers every column, so 256 is always set and the cell moves
    /// back only when the given column is earlier. A right row after left's row clears 256.
    /// </summary>
    private void UpdateFromRightAtColumn(int column)
    {
        // Example: left at (1, 4) and right on row 1 with column 2; 4 > 2, so the cell becomes (1,
        // 2) with only right marked.
        if ((this.layoutFlags & 128) != 0)
        {
            int row = this.right.CurrentRow();
            if ((row == this.currentRow))
            {
                this.layoutFlags = (this.layoutFlags | 256);
                if ((this.currentColumn > column))
                {
                    this.layoutFlags = (this.layoutFlags& -129);
                    this.currentColumn = column;
                }
            }
            else
            {
                if ((row < this.currentRow))
                {
                    this.layoutFlags = (this.layoutFlags | 256);
                    this.layoutFlags = (this.layoutFlags& -129);
                    this.currentRow = row;
                    this.currentColumn = column;
                }
                else
                {
                    this.layoutFlags = (this.layoutFlags& -257);
                }
            }
        }
        else
        {
            // Left is not on the cell, so right's row and the given column are taken directly.
            this.layoutFlags = (this.layoutFlags | 256);
            this.currentRow = this.right.CurrentRow();
            this.currentColumn = column;
        }
    }
    
    /// <summary>
    /// Full merge for a right operand that is not a vector, comparing both coordinates of the two
    /// positions.
    /// </summary>
    private void UpdateFromRight()
    {
        // Left is on the cell: right wins on an earlier row, or on the same row with an earlier
        // column. An equal cell marks both operands, and a later cell clears 256.
        if ((this.layoutFlags & 128) != 0)
        {
            int row = this.right.CurrentRow();
            if ((row == this.currentRow))
            {
                int column = this.right.CurrentColumn();
                if ((column == this.currentColumn))
                {
                    this.layoutFlags = (this.layoutFlags | 256);
                    return;
                }
                else
                {
                    if ((column < this.currentColumn))
                    {
                        this.layoutFlags = (this.layoutFlags | 256);
                        this.layoutFlags = (this.layoutFlags& -129);
                        this.currentColumn = column;
                    }
                    else
                    {
                        this.layoutFlags = (this.layoutFlags& -257);
                    }
                }
            }
            else
            {
                if ((row < this.currentRow))
                {
                    this.layoutFlags = (this.layoutFlags& -129);
                    this.layoutFlags = (this.layoutFlags | 256);
                    this.currentRow = row;
                    this.currentColumn = this.right.CurrentColumn();
                    return;
                }
                this.layoutFlags = (this.layoutFlags& -257);
                return;
            }
        }
        // Only right is placed, so its position becomes the current cell.
        this.layoutFlags = (this.layoutFlags | 256);
        this.currentRow = this.right.CurrentRow();
        this.currentColumn = this.right.CurrentColumn();
    }
    
    /// <summary>
    /// Splits the index as ResolveCell does and seeks there. With 5 columns, index 12 seeks (2, 2).
    /// </summary>
    public override bool HasIndex(int index)
    {
        this.currentValue = null;
        return this.HasElement((index / this.columnCount), (index % this.columnCount));
    }
    
    /// <summary>
    /// Restores the constructor's start position, so the next MoveNext lands on row 0, column 0.
    /// </summary>
    public override void Reset()
    {
        base.Reset();
        this.currentRow = -1;
        this.currentColumn = this.columnCount;
    }
    
    /// <summary>
    /// Advances to the next cell, in row-major order, where either operand has a value, and returns
    /// false once both have run out. When bit 2048 is set, the step is a seek from the operands'
    /// current positions. Otherwise the next column is computed, and a row wrap restarts any
    /// operand that repeats on each row. The position is then parked past the end, each operand
    /// that sat on the old cell is advanced, and the earlier of the two positions becomes current.
    /// </summary>
    public override bool MoveNext()
    {
        // Bit 2048 is cleared at once, so it affects only this one step.
        if ((this.layoutFlags & 2048) != 0)
        {
            this.layoutFlags = (this.layoutFlags& -2049);
            // Left was on the current cell. A by-column right that still has entries is sought at
            // its column on the same row; otherwise the walk moves to the next row and restarts
            // right.
            if ((this.layoutFlags & 128) != 0)
            {
                if ((this.layoutFlags & 16384) != 0)
                {
                    if ((this.layoutFlags & 1024) != 0)
                    {
                        return this.HasElement(this.currentRow, this.right.CurrentColumn());
                    }
                    this.currentRow++;
                    if ((this.currentRow < this.rowCount))
                    {
                        this.right.Reset();
                        if (this.right.MoveNext())
                        {
                            return this.HasElement(this.currentRow, this.right.CurrentColumn());
                        }
                    }
                    return false;
                }
                else
                {
                    // A by-row right is sought at column 0 of its row. If right has no entries
                    // left (1024 clear), false is returned without a seek.
                    if ((this.layoutFlags & 32768) != 0)
                    {
                        return ((this.layoutFlags & 1024) != 0) 
                                    && this.HasElement(this.right.CurrentRow(), 0);
                    }
                    return ((this.layoutFlags & 1024) != 0) 
                                && this.HasElement(this.right.CurrentRow(), this.right.CurrentColumn());
                }
            }
            else
            {
                // The same steps for the case where left was not on the cell, driven by left's
                // flags 4096, 8192 and 512.
                if ((this.layoutFlags & 4096) != 0)
                {
                    if ((this.layoutFlags & 512) != 0)
                    {
                        return this.HasElement(this.currentRow, this.left.CurrentColumn());
                    }
                    this.currentRow++;
                    if ((this.currentRow < this.rowCount))
                    {
                        this.left.Reset();
                        if (this.left.MoveNext())
                        {
                            return this.HasElement(this.currentRow, this.left.CurrentColumn());
                        }
                    }
                    return false;
                }
                else
                {
                    if ((this.layoutFlags & 8192) != 0)
                    {
                        return ((this.layoutFlags & 512) != 0) 
                                    && this.HasElement(this.left.CurrentRow(), 0);
                    }
                    return ((this.layoutFlags & 512) != 0) 
                                && this.HasElement(this.left.CurrentRow(), this.left.CurrentColumn());
                }
            }
        }
        // Normal step: the cached value is dropped and the cell after the current one is computed.
        this.currentValue = null;
        int column = (this.currentColumn 
                    + 1);
        int row;
        // Past the last column, the walk wraps to the next row, or stops at rowCount. With 3 rows
        // and 4 columns, (1, 3) moves to (2, 0), and (2, 3) ends the walk.
        if ((column >= this.columnCount))
        {
            row = (this.currentRow + 1);
            if ((row >= this.rowCount))
            {
                return false;
            }
            column = 0;
            // A by-column left repeats on each row, so it is restarted and marked 640 (alive and
            // on the cell). The code below then advances it to its first entry for the new row.
            if ((this.layoutFlags & 4096) != 0)
            {
                this.left.Reset();
                this.layoutFlags = (this.layoutFlags | 640);
            }
            else
            {
                // The same restart for a by-column right, using 1280 (1024 | 256).
                if ((this.layoutFlags & 16384) != 0)
                {
                    this.right.Reset();
                    this.layoutFlags = (this.layoutFlags | 1280);
                }
            }
            // 8704 is 8192 | 512, a by-row left that still has entries. If it was on the cell, it
            // is advanced and stays current only when its next entry is on the new row. If it was
            // ahead, it becomes current once its row equals the new row.
            if ((this.layoutFlags & 8704) == 8704)
            {
                if ((this.layoutFlags & 128) != 0)
                {
                    if (this.left.MoveNext())
                    {
                        if ((this.left.CurrentRow() == row))
                        {
                            this.layoutFlags = (this.layoutFlags | 128);
                        }
                        else
                        {
                            this.layoutFlags = (this.layoutFlags& -129);
                        }
                    }
                    else
                    {
                        this.layoutFlags = (this.layoutFlags& -641);
                    }
                }
                else
                {
                    if ((this.left.CurrentRow() == row))
                    {
                        this.layoutFlags = (this.layoutFlags | 128);
                    }
                }
            }
            else
            {
                // 33792 is 32768 | 1024: the same row check for a by-row right, using bit 256.
                if ((this.layoutFlags & 33792) == 33792)
                {
                    if ((this.layoutFlags & 256) != 0)
                    {
                        if (this.right.MoveNext())
                        {
                            if ((this.right.CurrentRow() == row))
                            {
                                this.layoutFlags = (this.layoutFlags | 256);
                            }
                            else
                            {
                                this.layoutFlags = (this.layoutFlags& -257);
                            }
                        }
                        else
                        {
                            this.layoutFlags = (this.layoutFlags& -1281);
                        }
                    }
                    else
                    {
                        if ((this.right.CurrentRow() == row))
                        {
                            this.layoutFlags = (this.layoutFlags | 256);
                        }
                    }
                }
            }
        }
        else
        {
            row = this.currentRow;
        }
        // The position is parked at (rowCount, columnCount), so any operand position counts as
        // earlier in the merges below.
        this.currentRow = this.rowCount;
        this.currentColumn = this.columnCount;
        // Left was on the old cell, so it must move on.
        if ((this.layoutFlags & 128) != 0)
        {
            // A by-column left gives the next column within this row; the row stays the wrapped or
            // current row.
            if ((this.layoutFlags & 4096) != 0)
            {
                if (this.left.MoveNext())
                {
                    this.layoutFlags = (this.layoutFlags | 128);
                    this.currentRow = row;
                    this.currentColumn = this.left.CurrentColumn();
                }
                else
                {
                    if ((this.layoutFlags & 1024) == 0)
                    {
                        return false;
                    }
                    // The 33024 mask keeps 32768 and 256. A result of 32768 means right is a
                    // by-row operand not on the cell. The walk then jumps to column 0 of right's
                    // row, which right covers entirely, and left is restarted to see whether its
                    // first entry is at column 0.
                    if ((this.layoutFlags & 33024) == 32768)
                    {
                        this.layoutFlags = (this.layoutFlags | 256);
                        this.currentRow = this.right.CurrentRow();
                        this.currentColumn = 0;
                        this.left.Reset();
                        if (this.left.MoveNext())
                        {
                            if ((this.left.CurrentColumn() == 0))
                            {
                                this.layoutFlags = (this.layoutFlags | 640);
                            }
                            else
                            {
                                this.layoutFlags = (this.layoutFlags | 512);
                                this.layoutFlags = (this.layoutFlags& -129);
                            }
                        }
                        else
                        {
                            this.layoutFlags = (this.layoutFlags& -641);
                        }
                        return true;
                    }
                    // Left has no more entries for this row, so 512 is cleared and only right can
                    // supply the next cell.
                    this.layoutFlags = (this.layoutFlags& -513);
                }
            }
            else if ((this.layoutFlags & 8192) != 0)
            {
                // A by-row left covers every column of its row, so it stays on the new cell
                // without advancing.
                this.currentRow = row;
                this.currentColumn = column;
            }
            else
            {
                // Full advance of a left operand that is not a vector. When left is exhausted and
                // right is also done (1024 clear), the walk ends.
                if (this.left.MoveNext())
                {
                    this.layoutFlags = (this.layoutFlags | 640);
                    this.currentRow = this.left.CurrentRow();
                    this.currentColumn = this.left.CurrentColumn();
                }
                else
                {
                    if ((this.layoutFlags & 1024) == 0)
                    {
                        return false;
                    }
                    this.layoutFlags = (this.layoutFlags& -641);
                }
            }
        }
        else
        {
            // Left was ahead of the old cell, so it keeps its position and becomes the candidate
            // that right is compared against. A by-row left reports column 0, the first cell of
            // its row.
            if ((this.layoutFlags & 512) != 0)
            {
                this.layoutFlags = (this.layoutFlags | 128);
                if ((this.layoutFlags & 4096) != 0)
                {
                    this.currentRow = row;
                    this.currentColumn = this.left.CurrentColumn();
                }
                else
                {
                    this.currentRow = this.left.CurrentRow();
                    if ((this.layoutFlags & 8192) != 0)
                    {
                        this.currentColumn = 0;
                    }
                    else
                    {
                        this.currentColumn = this.left.CurrentColumn();
                    }
                }
            }
        }
        // Right was on the old cell, so it moves on and is merged with left's candidate.
        if ((this.layoutFlags & 256) != 0)
        {
            if ((this.layoutFlags & 16384) != 0)
            {
                if (this.right.MoveNext())
                {
                    this.UpdateFromRightAtRow(row);
                }
                else
                {
                    // Right ran out on this row while left sits on a later row, so right is
                    // restarted and its first entry is merged against left's row.
                    if ((this.currentRow > row))
                    {
                        this.right.Reset();
                        if (this.right.MoveNext())
                        {
                            this.UpdateFromRightAtRow(this.currentRow);
                        }
                        else
                        {
                            // Neither operand has anything left (512 clear), so the walk ends.
                            if ((this.layoutFlags & 512) == 0)
                            {
                                return false;
                            }
                            this.layoutFlags = (this.layoutFlags& -1281);
                        }
                    }
                    else
                    {
                        if ((this.layoutFlags & 512) == 0)
                        {
                            return false;
                        }
                        this.layoutFlags = (this.layoutFlags& -1281);
                    }
                }
            }
            else
            {
                // A by-row right covers the whole row, so it is not advanced. Instead, (row,
                // column) is compared with left's candidate, and the earlier cell wins.
                if ((this.layoutFlags & 32768) != 0)
                {
                    if ((this.layoutFlags & 128) != 0)
                    {
                        if ((this.currentRow > row))
                        {
                            this.layoutFlags = (this.layoutFlags& -129);
                            this.currentRow = row;
                            this.currentColumn = column;
                        }
                        else if ((this.currentColumn > column))
                        {
                            this.layoutFlags = (this.layoutFlags& -129);
                            this.currentColumn = column;
                        }
                    }
                    else
                    {
                        this.currentRow = row;
                        this.currentColumn = column;
                    }
                }
                else
                {
                    // Full advance of a right operand that is not a vector, followed by a
                    // two-coordinate merge.
                    if (this.right.MoveNext())
                    {
                        this.layoutFlags = (this.layoutFlags | 1024);
                        this.UpdateFromRight();
                    }
                    else
                    {
                        if ((this.layoutFlags & 512) == 0)
                        {
                            return false;
                        }
                        this.layoutFlags = (this.layoutFlags& -1281);
                    }
                }
            }
        }
        else if ((this.layoutFlags & 1024) != 0)
        {
            // Right was ahead of the old cell, so its current position is merged without advancing
            // it.
            if ((this.layoutFlags & 16384) != 0)
            {
                this.UpdateFromRightAtRow(row);
            }
            else if ((this.layoutFlags & 32768) != 0)
            {
                this.UpdateFromRightAtColumn(column);
            }
            else
            {
                this.UpdateFromRight();
            }
        }
        else
        {
            // Right has nothing left, so the step succeeds only while left still has entries.
            if ((this.layoutFlags & 512) == 0)
            {
                return false;
            }
            // A by-column right repeats on every row, so when left moved to a later row, right is
            // restarted to merge its entries there.
            if (((this.layoutFlags & 16384) != 0) 
                        && (this.currentRow > row))
            {
                this.right.Reset();
                this.SetFlag(1024, this.right.MoveNext());
                if ((this.layoutFlags & 1024) != 0)
                {
                    this.UpdateFromRightAtRow(this.currentRow);
                }
            }
        }
        return true;
    }
    
    /// <summary>
    /// If either operand is a row vector, the row is a view over this combined cursor; otherwise it
    /// combines the matching row of each operand.
    /// </summary>
    public override Cursor2 Row(int row)
    {
        if (left.IsRowVector() || right.IsRowVector())
        {
            return new ExternSheetRef(this.Layout(), this.Order(), this, row);
        }
        return new ArrayResultNode(this.Layout(), this.Order(), left.Row(row), right.Row(row), 
                    this.cursorSet, this.context);
    }
    
    /// <summary>
    /// The same choice for a window from start to end within a row. In the view case, the window is
    /// applied with WindowWith and false.
    /// </summary>
    public override Cursor2 RowRangeWith(int row, int start, int end, ValueKind6 kind, ValueKind4 valueKind)
    {
        if (left.IsRowVector() || right.IsRowVector())
        {
            return new ExternSheetRef(kind, valueKind, this, row).WindowWith(start, end, false, kind, valueKind);
        }
        return new ArrayResultNode(kind, valueKind, left.RowRange(row, start, end), right.RowRange(row, start, 
                        end), this.cursorSet, this.context);
    }
    
    /// <summary>
    /// If either operand is a column vector, the column is a view over this cursor; otherwise it
    /// combines the matching column of each operand.
    /// </summary>
    public override Cursor2 Column(int column)
    {
        if (left.IsColumnVector() || right.IsColumnVector())
        {
            return new ColumnIterator(this.Layout(), this.Order(), this, column);
        }
        return new ArrayResultNode(this.Layout(), this.Order(), left.Column(column), right.Column(column), 
                    this.cursorSet, this.context);
    }
    
    /// <summary>
    /// The column counterpart of RowRangeWith; in the view case, the window is applied with
    /// WindowWith and true.
    /// </summary>
    public override Cursor2 ColumnRangeWith(int column, int start, int end, ValueKind6 kind, ValueKind4 valueKind)
    {
        if (left.IsColumnVector() || right.IsColumnVector())
        {
            return new ColumnIterator(kind, valueKind, this, column).WindowWith(start, end, true, kind, valueKind);
        }
        return new ArrayResultNode(kind, valueKind, left.ColumnRange(column, start, end), right.ColumnRange(column, 
                        start, end), this.cursorSet, this.context);
    }
    
    /// <summary>
    /// Pairs the Diagonal view with a CellCursor3 over this cursor and its evaluator; the
    /// evalContext given here goes only to the ArrayFormulaNode.
    /// </summary>
    public override Cursor2 Slice(EvalContext3 evalContext)
    {
        ICellRange range = new CellCursor3(this, this.evaluator);
        return new ArrayFormulaNode(this.Diagonal(this.context), range, evalContext);
    }

    public override int CurrentRow()
    {
        return this.currentRow;
    }

    public override int CurrentColumn()
    {
        return this.currentColumn;
    }

    /// <summary>
    /// Row-major index of the current cell. With 4 columns, (2, 3) gives 11.
    /// </summary>
    public override int LinearIndex()
    {
        return ((this.currentRow * this.columnCount) 
                    + this.currentColumn);
    }

    public override bool IsColumnVector()
    {
        return ((this.layoutFlags & 4096) != 0) 
                    && ((this.layoutFlags & 16384) != 0);
    }

    public override bool IsRowVector()
    {
        return ((this.layoutFlags & 8192) != 0) 
                    && ((this.layoutFlags & 32768) != 0);
    }

    public override int Rows()
    {
        return this.rowCount;
    }

    public override int Columns()
    {
        return this.columnCount;
    }

    public override int Count()
    {
        return (this.rowCount * this.columnCount);
    }

    public override bool HasCurrent()
    {
        return (this.left.HasCurrent() && this.right.HasCurrent());
    }

    /// <summary>
    /// A by-column left repeats on every row, so any entry in it (LastColumn &gt;= 0) puts a value
    /// in row 0. Otherwise, the smaller non-negative first row of the two operands wins: left 5 and
    /// right 2 give 2, and a negative left falls back to right.
    /// </summary>
    public override int FirstRow()
    {
        if ((this.layoutFlags & 4096) != 0)
        {
            if ((this.left.LastColumn() >= 0))
            {
                return 0;
            }
            return this.right.FirstRow();
        }
        if ((this.layoutFlags & 16384) != 0)
        {
            if ((this.right.LastColumn() >= 0))
            {
                return 0;
            }
            return this.left.FirstRow();
        }
        // The general case takes the smaller of the two first rows, ignoring a negative result
        // from either side.
        int leftFirst = this.left.FirstRow();
        if ((leftFirst < 0))
        {
            return this.right.FirstRow();
        }
        int rightFirst = this.right.FirstRow();
        if (((rightFirst > -1) 
                    && (rightFirst < leftFirst)))
        {
            return rightFirst;
        }
        return leftFirst;
    }

    /// <summary>
    /// A non-empty by-column operand reaches the final row, rowCount - 1. Otherwise the larger of
    /// the two last rows is returned.
    /// </summary>
    public override int LastRow()
    {
        if ((this.layoutFlags & 4096) != 0)
        {
            if ((this.left.LastColumn() >= 0))
            {
                return (this.rowCount - 1);
            }
            return this.right.LastRow();
        }
        if ((this.layoutFlags & 16384) != 0)
        {
            if ((this.right.LastColumn() >= 0))
            {
                return (this.rowCount - 1);
            }
            return this.left.LastRow();
        }
        return System.Math.Max(this.left.LastRow(), this.right.LastRow());
    }

    /// <summary>
    /// The column counterpart of FirstRow: a non-empty by-row operand (LastRow &gt;= 0) fills
    /// column 0 of its row.
    /// </summary>
    public override int FirstColumn()
    {
        if ((this.layoutFlags & 8192) != 0)
        {
            if ((this.left.LastRow() >= 0))
            {
                return 0;
            }
            return this.right.FirstColumn();
        }
        if ((this.layoutFlags & 32768) != 0)
        {
            if ((this.right.LastRow() >= 0))
            {
                return 0;
            }
            return this.left.FirstColumn();
        }
        int leftFirst = this.left.FirstColumn();
        if ((leftFirst < 0))
        {
            return this.right.FirstColumn();
        }
        int rightFirst = this.right.FirstColumn();
        if (((rightFirst > -1) 
                    && (rightFirst < leftFirst)))
        {
            return rightFirst;
        }
        return leftFirst;
    }

    /// <summary>
    /// A non-empty by-row operand spans to columnCount - 1. Otherwise the larger of the two last
    /// columns is returned.
    /// </summary>
    public override int LastColumn()
    {
        if ((this.layoutFlags & 8192) != 0)
        {
            if ((this.left.LastRow() >= 0))
            {
                return (this.columnCount - 1);
            }
            return this.right.LastColumn();
        }
        if ((this.layoutFlags & 32768) != 0)
        {
            if ((this.right.LastRow() >= 0))
            {
                return (this.columnCount - 1);
            }
            return this.left.LastColumn();
        }
        return System.Math.Max(this.left.LastColumn(), this.right.LastColumn());
    }

    /// <summary>
    /// Row-major index of the first cell where either operand has a value. Vector operands are
    /// turned into grid cells. With a by-column left and a by-row right: an empty left gives
    /// right's first row times columnCount (row 2 with 5 columns gives 10), a right starting on row
    /// 0 gives 0, and otherwise the result is left's first column in row 0.
    /// </summary>
    public override int FirstIndex()
    {
        if ((this.layoutFlags & 4096) != 0)
        {
            int leftColumn = this.left.FirstColumn();
            if ((this.layoutFlags & 32768) != 0)
            {
                if ((leftColumn < 0))
                {
                    leftColumn = this.right.FirstRow();
                    if ((leftColumn >= 0))
                    {
                        return (leftColumn * this.columnCount);
                    }
                    return -1;
                }
                if ((this.right.FirstRow() == 0))
                {
                    return 0;
                }
                return leftColumn;
            }
            // The right operand is a full grid: left's first column lies in row 0, so it competes
            // with right's index only when right also starts on row 0.
            if ((leftColumn < 0))
            {
                return this.right.FirstIndex();
            }
            if ((this.right.FirstRow() == 0))
            {
                return System.Math.Min(leftColumn, this.right.FirstIndex());
            }
            return leftColumn;
        }
        // The by-column right cases mirror the by-column left cases above, with the operands'
        // roles swapped.
        if ((this.layoutFlags & 16384) != 0)
        {
            int rightColumn = this.right.FirstColumn();
            if ((this.layoutFlags & 8192) != 0)
            {
                if ((rightColumn < 0))
                {
                    rightColumn = this.left.FirstRow();
                    if ((rightColumn >= 0))
                    {
                        return (rightColumn * this.columnCount);
                    }
                    return -1;
                }
                if ((this.left.FirstRow() == 0))
                {
                    return 0;
                }
                return rightColumn;
            }
            if ((rightColumn < 0))
            {
                return this.left.FirstIndex();
            }
            if ((this.left.FirstRow() == 0))
            {
                return System.Math.Min(rightColumn, this.left.FirstIndex());
            }
            return rightColumn;
        }
        // A by-row left starting on row 0 fills index 0. Otherwise right wins when its first row
        // is earlier, else the start of left's row (row 3 with 4 columns gives 12).
        if ((this.layoutFlags & 8192) != 0)
        {
            int leftRow = this.left.FirstRow();
            if ((leftRow < 0))
            {
                return this.right.FirstIndex();
            }
            if ((leftRow == 0))
            {
                return 0;
            }
            int rightRow = this.right.FirstRow();
            if (((rightRow > -1) 
                        && (rightRow < leftRow)))
            {
                return this.right.FirstIndex();
            }
            return (leftRow * this.columnCount);
        }
        if ((this.layoutFlags & 32768) != 0)
        {
            int rightRow = this.right.FirstRow();
            if ((rightRow < 0))
            {
                return this.left.FirstIndex();
            }
            if ((rightRow == 0))
            {
                return 0;
            }
            int leftRow = this.left.FirstRow();
            if (((leftRow > -1) 
                        && (leftRow < rightRow)))
            {
                return this.left.FirstIndex();
            }
            return (rightRow * this.columnCount);
        }
        // Neither operand is a vector: the smaller non-negative first index wins.
        int leftIndex = this.left.FirstIndex();
        if ((leftIndex < 0))
        {
            return this.right.FirstIndex();
        }
        int rightIndex = this.right.FirstIndex();
        if (((rightIndex > -1) 
                    && (rightIndex < leftIndex)))
        {
            return rightIndex;
        }
        return leftIndex;
    }

    /// <summary>
    /// Row-major index of the last cell where either operand has a value. With a by-column left and
    /// a by-row right, an empty left gives the end of right's last row: last row 2 with 4 columns
    /// gives (2 + 1) * 4 - 1 = 11.
    /// </summary>
    public override int LastIndex()
    {
        if ((this.layoutFlags & 4096) != 0)
        {
            int leftColumn = this.left.LastColumn();
            if ((this.layoutFlags & 32768) != 0)
            {
                if ((leftColumn < 0))
                {
                    return (((this.right.LastRow() + 1) 
                                * this.columnCount) - 1);
                }
                // Right stops short of the final row, so the last cell is left's last column on
                // that row. With 3 rows, 4 columns and left's last column 2, that is 2 * 4 + 2 =
                // 10.
                if ((this.right.LastRow() 
                            != (this.rowCount - 1)))
                {
                    return (((this.rowCount - 1) 
                                * this.columnCount) + leftColumn);
                }
                // Right covers the final row entirely, so the last cell of the grid, rowCount *
                // columnCount - 1, is the answer.
                return ((this.rowCount * this.columnCount) - 1);
            }
            if ((leftColumn < 0))
            {
                return this.right.LastIndex();
            }
            // Left's last column repeats on the final row and is compared with right's own last
            // index.
            return System.Math.Max((((this.rowCount - 1) * this.columnCount) + leftColumn), this.right.LastIndex());
        }
        if ((this.layoutFlags & 16384) != 0)
        {
            int rightColumn = this.right.LastColumn();
            if ((this.layoutFlags & 8192) != 0)
            {
                if ((rightColumn < 0))
                {
                    return (((this.left.LastRow() + 1) 
                                * this.columnCount) - 1);
                }
                if ((this.left.LastRow() 
                            != (this.rowCount - 1)))
                {
                    return (((this.rowCount - 1) 
                                * this.columnCount) + rightColumn);
                }
                return ((this.rowCount * this.columnCount) - 1);
            }
            if ((rightColumn < 0))
            {
                return this.left.LastIndex();
            }
            return System.Math.Max((((this.rowCount - 1) * this.columnCount) + rightColumn), this.left.LastIndex());
        }
        if ((this.layoutFlags & 8192) != 0)
        {
            int leftRow = this.left.LastRow();
            if ((leftRow < 0))
            {
                return this.right.LastIndex();
            }
            // A by-row left fills its whole last row, ending at (leftRow + 1) * columnCount - 1,
            // and that end is compared with right's last index.
            return System.Math.Max((((leftRow + 1) 
                            * this.columnCount) 
                            - 1), this.right.LastIndex());
        }
        if ((this.layoutFlags & 32768) != 0)
        {
            int rightRow = this.right.LastRow();
            if ((rightRow < 0))
            {
                return this.left.LastIndex();
            }
            return System.Math.Max((((rightRow + 1) 
                            * this.columnCount) 
                            - 1), this.left.LastIndex());
        }
        return System.Math.Max(this.left.LastIndex(), this.right.LastIndex());
    }
}

/// <summary>
/// A two-byte tagged block whose first data byte is the given value.
/// </summary>
internal sealed class PacketBase : TaggedBlock
{
    internal PacketBase(byte value)
    {
        this.SetTag(((short)(4129)));
        this.SetSize(((short)(2)));
        this.Data = new byte[2];
        // The second byte stays 0, since a new byte array is zero-filled.
        this.Data[0] = value;
    }
}

/// <summary>
/// Named parameter presets, each pairing a strength of 2, 3 or 4 with a key size and two boolean
/// switches. Each preset builds its KeyedCipher once in the constructor, and GetOptions hands that
/// same object to every caller.
/// </summary>
internal sealed class CipherVariant : CipherParameters
{
    private readonly string label;
    
    private readonly int strength;
    
    private readonly int keyBits;
    
    private readonly KeyedCipher options;
    
    private CipherVariant(string label, int strength, int keyBits, bool flagged, bool alternate)
    {
        this.label = label;
        this.strength = strength;
        this.keyBits = keyBits;
        this.options = new KeyedCipher(strength, keyBits, flagged, alternate);
    }
    
    /// <summary>
    /// Eighteen presets: the 128-bit and 192-bit sets use neither switch, and the 256-bit sets
    /// cover all four combinations of the flagged and alternate switches.
    /// </summary>
    public static CipherVariant Variant2x128 = new CipherVariant(StringTable.GetString(-301615981), 2, 128, false, false);
    
    public static CipherVariant Variant3x128 = new CipherVariant(StringTable.GetString(-301615878), 3, 128, false, false);
    
    public static CipherVariant Variant4x128 = new CipherVariant(StringTable.GetString(-301615890), 4, 128, false, false);
    
    public static CipherVariant Variant2x192 = new CipherVariant(StringTable.GetString(-301615914), 2, 192, false, false);
    
    public static CipherVariant Variant3x192 = new CipherVariant(StringTable.GetString(-301616067), 3, 192, false, false);
    
    public static CipherVariant Variant4x192 = new CipherVariant(StringTable.GetString(-301616095), 4, 192, false, false);
    
    public static CipherVariant Variant2x256 = new CipherVariant(StringTable.GetString(-301616119), 2, 256, false, false);
    
    public static CipherVariant Variant3x256 = new CipherVariant(StringTable.GetString(-301616016), 3, 256, false, false);
    
    public static CipherVariant Variant4x256 = new CipherVariant(StringTable.GetString(-301616028), 4, 256, false, false);
    
    public static CipherVariant Variant2x256Flagged = new CipherVariant(StringTable.GetString(-301616052), 2, 256, true, false);
    
    public static CipherVariant Variant3x256Flagged = new CipherVariant(StringTable.GetString(-301615701), 3, 256, true, false);
    
    public static CipherVariant Variant4x256Flagged = new CipherVariant(StringTable.GetString(-301615713), 4, 256, true, false);
    
    public static CipherVariant Variant2x256Alt = new CipherVariant(StringTable.GetString(-301615737), 2, 256, false, true);
    
    public static CipherVariant Variant3x256Alt = new CipherVariant(StringTable.GetString(-301615640), 3, 256, false, true);
    
    public static CipherVariant Variant4x256Alt = new CipherVariant(StringTable.GetString(-301615650), 4, 256, false, true);
    
    public static CipherVariant Variant2x256FlaggedAlt = new CipherVariant(StringTable.GetString(-301615680), 2, 256, true, true);
    
    public static CipherVariant Variant3x256FlaggedAlt = new CipherVariant(StringTable.GetString(-301615826), 3, 256, true, true);
    
    public static CipherVariant Variant4x256FlaggedAlt = new CipherVariant(StringTable.GetString(-301615855), 4, 256, true, true);
    
    public string GetLabel()
    {
        return this.label;
    }
    
    public int GetStrength()
    {
        return this.strength;
    }
    
    public int GetKeyBits()
    {
        return this.keyBits;
    }
    
    internal KeyedCipher GetOptions()
    {
        return this.options;
    }
}

internal sealed class MessageRecord
{
    internal uint Version;
    
    internal PayloadMessage4 payload;
    
    public MessageRecord()
    {
    }
    
    /// <summary>
    /// Reads one message field by field until a token of kind 0 ends it. Kind 1 fills Version and
    /// kind 2 reads a nested PayloadMessage4. Any other kind is skipped using the token's Payload,
    /// so unknown fields do not stop parsing. A repeated field overwrites the earlier value.
    /// </summary>
    internal void MergeFrom(RecordReader4 reader)
    {
        // BeginMessage runs once before any token is read.
        reader.BeginMessage();
        for (; ; )
        {
            ParseToken token = reader.ReadToken();
            switch (token.Kind)
            {
                case 0:
                    return;
                case 1:
                    this.Version = reader.ReadUInt32();
                    continue;
                case 2:
                    this.payload = PayloadMessage4.Read(reader);
                    continue;
            }
            // Reached only for kinds outside the switch, since the handled kinds either return or
            // continue.
            reader.SkipField(token.Payload);
        }
    }
}

/// <summary>
/// Style collection tied to one worksheet collection, with lookup by name and builders for the
/// built-in light and dark timeline styles.
/// </summary>
internal sealed class TimelineCollection2 : Aspose.Cells.CollectionBase<CellStyleFormat>
{
    [IndexerName("Item")]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public CellStyleFormat this[int index]
    {
        get
        {
            return this.InnerList[index];
        }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [FieldFlag]
    private Aspose.Cells.WorksheetCollection worksheets;

    /// <summary>
    /// The default name comes from the string table until SetDefaultSheetName replaces it.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string defaultSheetName = StringTable.GetString(-301090116);

    internal TimelineCollection2(Aspose.Cells.WorksheetCollection worksheets)
    {
        this.worksheets = worksheets;
    }

    internal Aspose.Cells.WorksheetCollection GetWorksheets()
    {
        return this.worksheets;
    }

    internal string GetDefaultSheetName()
    {
        return this.defaultSheetName;
    }

    internal void SetDefaultSheetName(string name)
    {
        this.defaultSheetName = name;
    }

    /// <summary>
    /// Removes every entry that is the same object as item, comparing by reference rather than
    /// equality.
    /// </summary>
    internal void RemoveItem(CellStyleFormat item)
    {
        for (int index = 0; (index < this.Count); index++)
        {
            if (object.ReferenceEquals(this[index], item))
            {
                this.RemoveAt(index);
                // Stepping back re-checks the slot that the next entry shifted into. With [a, a,
                // b] and item a, index 0 is removed, the index returns to 0, and the second a is
                // removed as well.
                index--;
            }
        }
    }

    /// <summary>
    /// Returns the count after adding, which is the new item's one-based position.
    /// </summary>
    internal int AddItem(CellStyleFormat item)
    {
        this.InnerList.Add(item);
        return this.InnerList.Count;
    }

    /// <summary>
    /// Matches names without regard to case by upper-casing both sides, and returns the first match
    /// or null. ToUpper follows the current culture, and a null name throws NullReferenceException.
    /// </summary>
    public CellStyleFormat FindByName(string name)
    {
        name = name.ToUpper();
        for (int index = 0; (index < this.InnerList.Count); index++)
        {
            CellStyleFormat style = this[index];
            if ((style.GetName().ToUpper() == name))
            {
                return style;
            }
        }
        return null;
    }

    /// <summary>
    /// Maps each of the twelve timeline styles to the accent builder with the same number, passing
    /// the worksheets: light styles go to the plain builders and dark styles to the dark builders.
    /// Any other value returns null, and the result is not added to this collection.
    /// </summary>
    internal CellStyleFormat GetTimelineStyle(TimelineStyle style)
    {
        switch ((style))
        {
            case TimelineStyle.TimelineStyleLight1:
                return TableStyleFactory4.BuildAccent1Style(this.worksheets);
            case TimelineStyle.TimelineStyleLight2:
                return TableStyleFactory4.BuildAccent2Style(this.worksheets);
            case TimelineStyle.TimelineStyleLight3:
                return TableStyleFactory4.BuildAccent3Style(this.worksheets);
            case TimelineStyle.TimelineStyleLight4:
                return TableStyleFactory4.BuildAccent4Style(this.worksheets);
            case TimelineStyle.TimelineStyleLight5:
                return TableStyleFactory4.BuildAccent5Style(this.worksheets);
            case TimelineStyle.TimelineStyleLight6:
                return TableStyleFactory4.BuildAccent6Style(this.worksheets);
            case TimelineStyle.TimelineStyleDark1:
                return TableStyleFactory4.BuildAccent1DarkStyle(this.worksheets);
            case TimelineStyle.TimelineStyleDark2:
                return TableStyleFactory4.BuildAccent2DarkStyle(this.worksheets);
            case TimelineStyle.TimelineStyleDark3:
                return TableStyleFactory4.BuildAccent3DarkStyle(this.worksheets);
            case TimelineStyle.TimelineStyleDark4:
                return TableStyleFactory4.BuildAccent4DarkStyle(this.worksheets);
            case TimelineStyle.TimelineStyleDark5:
                return TableStyleFactory4.BuildAccent5DarkStyle(this.worksheets);
            case TimelineStyle.TimelineStyleDark6:
                return TableStyleFactory4.BuildAccent6DarkStyle(this.worksheets);
        }
        return null;
    }
}

/// <summary>
/// Client side of a two-round password-based key exchange. Each side first publishes two public
/// values with proofs that it knows their secrets, then a round value built from the combined
/// public values and its password-scaled second secret. Both sides then derive keying material and
/// confirm it with MAC tags. Each method throws when state is already at or past its own stage, and
/// from CreateClientProof on also when an earlier stage is missing; state never decreases.
/// </summary>
internal sealed class Srp6ClientSession
{
    private string participantId;
    
    private char[] password;
    
    private IByteStream digest;
    
    private readonly RandomSource3 random;
    
    private readonly Org.BouncyCastle.Math.BigInteger modulus;
    
    private readonly Org.BouncyCastle.Math.BigInteger order;
    
    private readonly Org.BouncyCastle.Math.BigInteger generator;
    
    private string partnerId;
    
    /// <summary>
    /// Secret values chosen in BuildChallenge and cleared once the session key has been computed.
    /// </summary>
    private Org.BouncyCastle.Math.BigInteger firstSecret;
    
    private Org.BouncyCastle.Math.BigInteger secondSecret;
    
    /// <summary>
    /// Public values kept until CompleteHandshake, because both MAC tags are computed over them.
    /// </summary>
    private Org.BouncyCastle.Math.BigInteger firstPublic;
    
    private Org.BouncyCastle.Math.BigInteger secondPublic;
    
    private Org.BouncyCastle.Math.BigInteger partnerFirstPublic;
    
    private Org.BouncyCastle.Math.BigInteger partnerSecondPublic;
    
    /// <summary>
    /// The partner's round value; it is used only by ComputeSessionKey, which clears it.
    /// </summary>
    private Org.BouncyCastle.Math.BigInteger partnerProofValue;
    
    private int state;
    
    public Srp6ClientSession(string participantId, char[] password) : 
            this(participantId, password, CurveParameters2.DefaultGroup)
    {
    }
    
    public Srp6ClientSession(string participantId, char[] password, IGroupParameters group) : 
            this(participantId, password, group, new CipherTwo(), QueryFactory.Create())
    {
    }
    
    public Srp6ClientSession(string participantId, char[] password, IGroupParameters group, IByteStream digest, RandomSource3 random)
    {
        ArgumentChecker.CheckNotNull(participantId, StringTable.GetString(-301816053));
        ArgumentChecker.CheckNotNull(password, StringTable.GetString(-301143788));
        ArgumentChecker.CheckNotNull(group, StringTable.GetString(-301225878));
        ArgumentChecker.CheckNotNull(digest, StringTable.GetString(-301815937));
        ArgumentChecker.CheckNotNull(random, StringTable.GetString(-301815958));
        // The null checks run first, so a null password reports the null error rather than the
        // empty-password error.
        if ((password.Length == 0))
        {
            throw new System.ArgumentException(StringTable.GetString(-301815963));
        }
        this.participantId = participantId;
        // The password is copied, so the caller may clear its own array; this copy is zeroed in
        // ComputeSessionKey.
        this.password = new char[password.Length];
        System.Array.Copy(((System.Array)(password)), ((System.Array)(this.password)), password.Length);
        this.modulus = group.GetModulus();
        this.order = group.GetOrder();
        this.generator = group.GetGenerator();
        this.digest = digest;
        this.random = random;
        this.state = StateInitialized;
    }
    
    /// <summary>
    /// The stage numbers are compared only with &gt;= and &lt;, so their relative order is what
    /// matters.
    /// </summary>
    public static readonly int StateInitialized = 0;
    
    public static readonly int StateChallengeCreated = 10;
    
    public static readonly int StateChallengeProcessed = 20;
    
    public static readonly int StateProofCreated = 30;
    
    public static readonly int StateProofVerified = 40;
    
    public static readonly int StateKeyComputed = 50;
    
    public static readonly int StateVerifierCreated = 60;
    
    public static readonly int StateVerifierChecked = 70;
    
    public int GetState()
    {
        return this.state;
    }
    
    /// <summary>
    /// First round: draws the two secrets from order and random, turns each into a public value
    /// with modulus and generator, and proves knowledge of each secret under participantId. This
    /// must come before ProcessChallenge, which moves state to 20, where this method throws.
    /// </summary>
    public DomainParameters5 BuildChallenge()
    {
        if ((this.state >= StateChallengeCreated))
        {
            throw new System.InvalidOperationException((StringTable.GetString(-301816645) + this.participantId));
        }
        this.firstSecret = ArgumentChecker.GenerateFirstSecret(this.order, this.random);
        this.secondSecret = ArgumentChecker.GenerateSecondSecret(this.order, this.random);
        this.firstPublic = ArgumentChecker.ComputePublicValue(this.modulus, this.generator, this.firstSecret);
        this.secondPublic = ArgumentChecker.ComputePublicValue(this.modulus, this.generator, this.secondSecret);
        Org.BouncyCastle.Math.BigInteger[] firstProof = ArgumentChecker.CreateProof(this.modulus, this.order, this.generator, this.firstPublic, this.firstSecret, this.participantId, this.digest, this.random);
        Org.BouncyCastle.Math.BigInteger[] secondProof = ArgumentChecker.CreateProof(this.modulus, this.order, this.generator, this.secondPublic, this.secondSecret, this.participantId, this.digest, this.random);
        this.state = StateChallengeCreated;
        return new DomainParameters5(this.participantId, this.firstPublic, this.secondPublic, firstProof, secondProof);
    }
    
    /// <summary>
    /// Reads the partner's name, two public values and proofs. It checks that the names differ,
    /// checks the second public value, and verifies both proofs against the shared group.
    /// </summary>
    public void ProcessChallenge(DomainParameters5 challenge)
    {
        if ((this.state >= StateChallengeProcessed))
        {
            throw new System.InvalidOperationException((StringTable.GetString(-301816688) + this.participantId));
        }
        // The partner fields are stored before the checks run, so if a check throws they hold the
        // rejected values while state stays unchanged.
        this.partnerId = challenge.GetName();
        this.partnerFirstPublic = challenge.GetModulus();
        this.partnerSecondPublic = challenge.GetGenerator();
        Org.BouncyCastle.Math.BigInteger[] firstProof = challenge.GetCoefficients();
        Org.BouncyCastle.Math.BigInteger[] secondProof = challenge.GetFactors();
        ArgumentChecker.CheckDistinctNames(this.participantId, challenge.GetName());
        ArgumentChecker.CheckPublicValue(this.partnerSecondPublic);
        ArgumentChecker.VerifyProof(this.modulus, this.order, this.generator, this.partnerFirstPublic, firstProof, challenge.GetName(), this.digest);
        ArgumentChecker.VerifyProof(this.modulus, this.order, this.generator, this.partnerSecondPublic, secondProof, challenge.GetName(), this.digest);
        this.state = StateChallengeProcessed;
    }
    
    /// <summary>
    /// Second round: builds a new base from own first public value and both partner public values,
    /// and scales the second secret by the password-derived value. It then computes the round value
    /// from that base and the scaled secret, and proves knowledge of the scaled secret against the
    /// base. This must come before VerifyServerProof, whose stage 40 makes this method throw.
    /// </summary>
    public SubgroupParameters CreateClientProof()
    {
        if ((this.state >= StateProofCreated))
        {
            throw new System.InvalidOperationException((StringTable.GetString(-301816612) + this.participantId));
        }
        if ((this.state < StateChallengeProcessed))
        {
            throw new System.InvalidOperationException((StringTable.GetString(-301816791) + this.participantId));
        }
        Org.BouncyCastle.Math.BigInteger combined = ArgumentChecker.CombinePublicValues(this.modulus, this.firstPublic, this.partnerFirstPublic, this.partnerSecondPublic);
        Org.BouncyCastle.Math.BigInteger passwordValue = ArgumentChecker.ComputePasswordValue(this.order, this.password);
        Org.BouncyCastle.Math.BigInteger scaledSecret = ArgumentChecker.MultiplySecret(this.order, this.secondSecret, passwordValue);
        Org.BouncyCastle.Math.BigInteger value = ArgumentChecker.ComputeRoundValue(this.modulus, this.order, combined, scaledSecret);
        Org.BouncyCastle.Math.BigInteger[] proof = ArgumentChecker.CreateProof(this.modulus, this.order, combined, value, scaledSecret, this.participantId, this.digest, this.random);
        this.state = StateProofCreated;
        return new SubgroupParameters(this.participantId, value, proof);
    }
    
    /// <summary>
    /// Mirrors CreateClientProof from the partner's side: the base combines the partner's first
    /// public value with own two public values, and the partner's round value and proof are
    /// verified against it.
    /// </summary>
    public void VerifyServerProof(SubgroupParameters serverProof)
    {
        if ((this.state >= StateProofVerified))
        {
            throw new System.InvalidOperationException((StringTable.GetString(-301816742) + this.participantId));
        }
        if ((this.state < StateChallengeProcessed))
        {
            throw new System.InvalidOperationException((StringTable.GetString(-301816410) + this.participantId));
        }
        Org.BouncyCastle.Math.BigInteger combined = ArgumentChecker.CombinePublicValues(this.modulus, this.partnerFirstPublic, this.firstPublic, this.secondPublic);
        this.partnerProofValue = serverProof.GetPrime();
        Org.BouncyCastle.Math.BigInteger[] proof = serverProof.GetValuesCopy();
        ArgumentChecker.CheckDistinctNames(this.participantId, serverProof.GetName());
        // The proof's sender must differ from this participant and must match the name taken from
        // the challenge.
        ArgumentChecker.CheckSameName(this.partnerId, serverProof.GetName());
        ArgumentChecker.CheckCombinedValue(combined);
        ArgumentChecker.VerifyProof(this.modulus, this.order, combined, this.partnerProofValue, proof, serverProof.GetName(), this.digest);
        this.state = StateProofVerified;
    }
    
    /// <summary>
    /// Derives keying material from the partner's second public value and round value, own second
    /// secret and the password-derived value. The password copy is then zeroed and dropped, and the
    /// secrets are released. A second call throws on state, and the key could not be rebuilt anyway
    /// because the password is gone.
    /// </summary>
    public Org.BouncyCastle.Math.BigInteger ComputeSessionKey()
    {
        if ((this.state >= StateKeyComputed))
        {
            throw new System.InvalidOperationException((StringTable.GetString(-301816363) + this.participantId));
        }
        if ((this.state < StateProofVerified))
        {
            throw new System.InvalidOperationException((StringTable.GetString(-301816533) + this.participantId));
        }
        Org.BouncyCastle.Math.BigInteger passwordValue = ArgumentChecker.ComputePasswordValue(this.order, this.password);
        // The password is cleared right after its last use, before the keying material is
        // computed.
        System.Array.Clear(((System.Array)(this.password)), 0, this.password.Length);
        this.password = null;
        Org.BouncyCastle.Math.BigInteger keyingMaterial = ArgumentChecker.ComputeKeyingMaterial(this.modulus, this.order, this.partnerSecondPublic, this.secondSecret, passwordValue, this.partnerProofValue);
        this.firstSecret = null;
        this.secondSecret = null;
        this.partnerProofValue = null;
        this.state = StateKeyComputed;
        return keyingMaterial;
    }
    
    /// <summary>
    /// MAC tag over both names, all four public values and the keying material passed in. This must
    /// come before CompleteHandshake, whose stage 70 makes this method throw.
    /// </summary>
    public SrpServerVerifier CreateVerifierMessage(Org.BouncyCastle.Math.BigInteger keyingMaterial)
    {
        if ((this.state >= StateVerifierCreated))
        {
            throw new System.InvalidOperationException((StringTable.GetString(-301816472) + this.participantId));
        }
        if ((this.state < StateKeyComputed))
        {
            throw new System.InvalidOperationException((StringTable.GetString(-301816507) + this.participantId));
        }
        Org.BouncyCastle.Math.BigInteger macTag = ArgumentChecker.ComputeMacTag(this.participantId, this.partnerId, this.firstPublic, this.secondPublic, this.partnerFirstPublic, this.partnerSecondPublic, keyingMaterial, this.digest);
        this.state = StateVerifierCreated;
        return new SrpServerVerifier(this.participantId, macTag);
    }
    
    /// <summary>
    /// Checks the partner's tag using the same inputs as CreateVerifierMessage, with the name rules
    /// of VerifyServerProof. The keying material must be supplied by the caller, because the
    /// session does not keep it.
    /// </summary>
    public void CompleteHandshake(SrpServerVerifier verifier, Org.BouncyCastle.Math.BigInteger keyingMaterial)
    {
        if ((this.state >= StateVerifierChecked))
        {
            throw new System.InvalidOperationException((StringTable.GetString(-301810955) + this.participantId));
        }
        if ((this.state < StateKeyComputed))
        {
            throw new System.InvalidOperationException((StringTable.GetString(-301811151) + this.participantId));
        }
        ArgumentChecker.CheckDistinctNames(this.participantId, verifier.GetName());
        ArgumentChecker.CheckSameName(this.partnerId, verifier.GetName());
        ArgumentChecker.VerifyMacTag(this.participantId, this.partnerId, this.firstPublic, this.secondPublic, this.partnerFirstPublic, this.partnerSecondPublic, keyingMaterial, this.digest, verifier.GetValue());
        // The public values are released only after the tag check, since that check reads them.
        this.firstPublic = null;
        this.secondPublic = null;
        this.partnerFirstPublic = null;
        this.partnerSecondPublic = null;
        this.state = StateVerifierChecked;
    }
}
