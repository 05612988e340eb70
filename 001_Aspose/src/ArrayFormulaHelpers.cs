/*
 * Static helpers that the array-formula evaluator uses to evaluate, reshape, broadcast and read
 * out Cursor2 values. The flag helpers keep a ValueKind6 in bits 32 and 64 of an int flag word.
 * The evaluation entry points switch EvalContext3 into array mode and set an ArrayArea for the
 * duration of the call, then put the previous values back. CombineBroadcast pairs two cursors by
 * shape, pads the smaller one with #N/A through the Extend* helpers and narrows the context's
 * CacheMode as dimensions diverge. The readers (FillRowValues, ToValueMatrix, CopyElements,
 * ApplyMutator, WriteValues) walk only the cursor's stored elements in order, and cover the gaps
 * between them with one fill value that is resolved lazily, once. CreateFromIndices and
 * CreateFromMatches build compact cursors from lists of positions.
 */
using System;

/// <summary>
/// Has only static members; being abstract, it cannot be instantiated directly, and the protected
/// constructor is there only for derived types.
/// </summary>
internal abstract class ArrayFormulaHelpers {
    protected ArrayFormulaHelpers() {
    }

    /// <summary>
    /// True only when both bits of mask 96 (32 and 64) are set; for example, flags 0x61 gives true
    /// and flags 0x41 gives false.
    /// </summary>
    public static bool HasAllKindBits(int flags) {
        return (flags & 96) == 96;
    }

    /// <summary>
    /// Keeps only bits 32 and 64, so the result is 0, 32, 64 or 96 cast to ValueKind6, and every
    /// other flag bit is dropped.
    /// </summary>
    public static ValueKind6 GetKind(int flags) {
        return (ValueKind6)(flags & 96);
    }

    /// <summary>
    /// Returns the kind's numeric value unchanged so callers can OR it with other bits, as in
    /// ToFlags(ValueKind6.Array) | 1 below.
    /// </summary>
    public static int ToFlags(ValueKind6 kind) {
        return (int)kind;
    }

    /// <summary>
    /// -97 is the bitwise complement of 96, so the first step clears only the kind bits before the
    /// new kind is ORed in. For example, flags 0x65 with a kind of value 32 become 0x05 and then
    /// 0x25.
    /// </summary>
    public static int WithKind(int flags, ValueKind6 kind) {
        flags &= -97;
        flags |= (int)kind;
        return flags;
    }

    /// <summary>
    /// Counts as an error either when the whole cursor reports Error as its order, or when it holds
    /// a single element that is itself an error value.
    /// </summary>
    public static bool IsErrorResult(Cursor2 cursor) {
        return cursor.Order() == ValueKind4.Error || cursor.IsScalar() && cursor.GetElement(0, 0).IsError();
    }

    /// <summary>
    /// Walks from the end toward the start and compares each value with its right neighbour. Arrays
    /// with 0 or 1 entries count as ascending, and equal neighbours fail: {1,3,3} returns false,
    /// {1,2,5} returns true.
    /// </summary>
    public static bool IsStrictlyAscending(int[] values) {
        if (values.Length < 2) {
            return true;
        }
        int next = values[values.Length - 1];
        for (int index = values.Length - 2; index > -1; index--) {
            int current = values[index];
            if (current >= next) {
                return false;
            }
            next = current;
        }
        return true;
    }

    /// <summary>
    /// Reads an element with broadcasting. A dimension of size 1 is repeated for any index past its
    /// end, and an index past a dimension larger than 1 yields #N/A. For example, a 1x3 cursor read
    /// at (4,2) returns element (0,2), a 2x3 cursor read at (4,2) returns NotAvailable, and a 1x1
    /// cursor returns its only element for any position.
    /// </summary>
    public static FormulaValue2 GetBroadcastElement(Cursor2 cursor, int row, int column) {
        if (row >= cursor.Rows()) {
            if (cursor.Rows() != 1) {
                return ErrorValue.NotAvailable;
            }
            if (column >= cursor.Columns()) {
                if (cursor.Columns() != 1) {
                    return ErrorValue.NotAvailable;
                }
                return cursor.GetElement(0, 0);
            }
            return cursor.GetElement(0, column);
        }
        if (column >= cursor.Columns()) {
            if (cursor.Columns() != 1) {
                return ErrorValue.NotAvailable;
            }
            return cursor.GetElement(row, 0);
        }
        return cursor.GetElement(row, column);
    }

    /// <summary>
    /// Evaluates value with IsArrayMode forced on and restores the caller's setting at the end.
    /// When no array area is set, the current cell serves as a one-cell area only for the
    /// evaluation, and the area is cleared again afterwards so the context is left as it was found.
    /// </summary>
    public static Cursor2 EvaluateAsArray(FormulaValue2 value, EvalContext3 context) {
        bool wasArrayMode = context.IsArrayMode;
        context.IsArrayMode = true;
        Cursor2 result;
        if (context.ArrayArea.IsEmpty()) {
            context.ArrayArea = Aspose.Cells.CellArea.FromCell(context.Row, context.Column);
            // The requested flags are the Array kind bits ORed with bit 1.
            result = value.EvaluateToCursor(context, ToFlags(ValueKind6.Array) | 1);
            context.ArrayArea = Aspose.Cells.CellArea.Empty;
        } else {
            // An existing array area is left untouched and used as it is.
            result = value.EvaluateToCursor(context, ToFlags(ValueKind6.Array) | 1);
        }
        // Array mode is turned off before ExpandSingleElement, so any re-evaluation done there
        // runs with IsArrayMode false; the caller's value comes back only on the next line.
        context.IsArrayMode = false;
        result = ExpandSingleElement(result, context);
        context.IsArrayMode = wasArrayMode;
        return result;
    }

    /// <summary>
    /// Leaves any cursor of more than one element as it is. For a single element, the cursor is
    /// kept only when both Peek and GetResultKind report Array. Otherwise the cursor is marked
    /// through IsReversed(true) and the unwrapped element is evaluated again into a new cursor that
    /// requests the Array kind.
    /// </summary>
    public static Cursor2 ExpandSingleElement(Cursor2 cursor, EvalContext3 context) {
        if (!cursor.IsScalar()) {
            return cursor;
        }
        FormulaValue2 element = cursor.GetElement(0, 0);
        if (element.Peek() != ValueKind6.Array || element.GetResultKind(context) != ValueKind6.Array) {
            ((ArgumentBase)cursor).IsReversed(true);
            return element.Unwrap(context).EvaluateToCursor(context, ToFlags(ValueKind6.Array) | 1);
        }
        return cursor;
    }

    /// <summary>
    /// Pads with #N/A.
    /// </summary>
    public static Cursor2 ExtendVector(ValueKind6 kind, ValueKind4 order, Cursor2 source, int length) {
        return ExtendVector(kind, order, source, ErrorValue.NotAvailable, length);
    }

    /// <summary>
    /// Pads a one-dimensional cursor out to length and picks the node type from a size test.
    /// SparseArrayNode is used when length exceeds twice Count, or when the stored span (LastIndex
    /// - FirstIndex + 1) plus length exceeds twice Count; otherwise StridedArrayNode is used. For
    /// example, Count 4 and length 10 give 8 &lt; 10, so sparse; Count 10, length 12 and span 5
    /// give 20 &lt; 17 false, so strided.
    /// </summary>
    public static Cursor2 ExtendVector(ValueKind6 kind, ValueKind4 order, Cursor2 source, FormulaValue2 fill, int length) {
        int doubled = source.Count() << 1;
        if (doubled < length) {
            // Orientation is taken from the source through IsRowVector, so the padded cursor keeps
            // the source's direction.
            return new SparseArrayNode(kind, order, source, fill, length, source.IsRowVector(), false);
        }
        int lastIndex = source.LastIndex();
        // The span test is skipped when LastIndex is 0 or negative.
        if (lastIndex > 0 && doubled < length + (lastIndex - source.FirstIndex() + 1)) {
            return new SparseArrayNode(kind, order, source, fill, length, source.IsRowVector(), false);
        }
        return new StridedArrayNode(kind, order, source, fill, length, source.IsRowVector(), false);
    }

    /// <summary>
    /// Pads each row with #N/A.
    /// </summary>
    public static Cursor2 ExtendColumns(ValueKind6 kind, ValueKind4 order, Cursor2 source, int columns) {
        return ExtendColumns(kind, order, source, ErrorValue.NotAvailable, columns);
    }

    /// <summary>
    /// Widens every row of source to columns. RowArrayNode is chosen when the new width exceeds
    /// twice the old one, or when Rows() * (2*oldColumns - columns) is smaller than the stored
    /// span; otherwise CellRangeIterator is chosen. For example, with a 3x4 source and 6 target
    /// columns the first test gives 8 &lt; 6 false and the second gives 3*2 = 6; a span of 12 then
    /// selects RowArrayNode, and a span of 5 selects CellRangeIterator.
    /// </summary>
    public static Cursor2 ExtendColumns(ValueKind6 kind, ValueKind4 order, Cursor2 source, FormulaValue2 fill, int columns) {
        int doubled = source.Columns() << 1;
        if (doubled < columns) {
            return new RowArrayNode(kind, order, source, fill, columns);
        }
        int lastIndex = source.LastIndex();
        if (lastIndex > 0 && source.Rows() * (doubled - columns) < lastIndex - source.FirstIndex() + 1) {
            return new RowArrayNode(kind, order, source, fill, columns);
        }
        return new CellRangeIterator(kind, order, source, fill, columns);
    }

    /// <summary>
    /// Pads each column with #N/A.
    /// </summary>
    public static Cursor2 ExtendRows(ValueKind6 kind, ValueKind4 order, Cursor2 source, int rows) {
        return ExtendRows(kind, order, source, ErrorValue.NotAvailable, rows);
    }

    /// <summary>
    /// Same test as ExtendColumns with the roles swapped: GridCursor is chosen when rows exceeds
    /// twice the old row count, or when Columns() * (2*oldRows - rows) is smaller than the stored
    /// span; otherwise RowRangeNode is chosen.
    /// </summary>
    public static Cursor2 ExtendRows(ValueKind6 kind, ValueKind4 order, Cursor2 source, FormulaValue2 fill, int rows) {
        int doubled = source.Rows() << 1;
        if (doubled < rows) {
            return new GridCursor(kind, order, source, fill, rows);
        }
        int lastIndex = source.LastIndex();
        if (lastIndex > 0 && source.Columns() * (doubled - rows) < lastIndex - source.FirstIndex() + 1) {
            return new GridCursor(kind, order, source, fill, rows);
        }
        return new RowRangeNode(kind, order, source, fill, rows);
    }

    /// <summary>
    /// Pads in both directions with #N/A.
    /// </summary>
    public static Cursor2 ExtendBoth(ValueKind6 kind, ValueKind4 order, Cursor2 source, int rows, int columns) {
        return ExtendBoth(kind, order, source, ErrorValue.NotAvailable, rows, columns);
    }

    /// <summary>
    /// Grows source to rows x columns. CellRangeCursor4 is chosen when twice Count is below the
    /// target size, or when twice Count minus the stored span is below it; otherwise CellIterator
    /// is chosen. For example, a 2x3 source (Count 6) grown to 3x3 (size 9) gives 12 &lt; 9 false,
    /// then with a span of 6 gives 12 - 6 = 6 &lt; 9, so CellRangeCursor4.
    /// </summary>
    public static Cursor2 ExtendBoth(ValueKind6 kind, ValueKind4 order, Cursor2 source, FormulaValue2 fill, int rows, int columns) {
        int doubled = source.Count() << 1;
        int size = rows * columns;
        if (doubled < size) {
            return new CellRangeCursor4(kind, order, source, fill, rows, columns);
        }
        int lastIndex = source.LastIndex();
        if (lastIndex > 0 && doubled - (lastIndex - source.FirstIndex() + 1) < size) {
            return new CellRangeCursor4(kind, order, source, fill, rows, columns);
        }
        return new CellIterator(kind, order, source, fill, rows, columns);
    }

    /// <summary>
    /// Tries to find which part of the cursor this context's cell covers. A one-dimensional cursor
    /// fills a two-entry range through TryGetIndices; a two-dimensional one fills four bounds
    /// through TryGetBounds, where bounds[0] and bounds[2] bound the rows and bounds[1] and
    /// bounds[3] bound the columns. On success it wraps the cursor in an ArrayFormulaNode backed by
    /// a buffer sized to that range; on failure it returns a BroadcastArray of ZeroElement with the
    /// cursor's full shape.
    /// </summary>
    public static Cursor2 ToArrayCursor(Cursor2 cursor, EvalContext3 context) {
        int[] bounds, columnRange, rowRange;
        Aspose.Cells.CellArea area = context.ArrayArea;
        if (cursor.IsColumnVector()) {
            columnRange = new int[2];
            if (cursor.TryGetIndices(context, columnRange)) {
                // One buffer slot per index in the range, so a range of [2,5] gives 4 slots. The
                // offset is minus the first index; when IsDense is true, the cell's column
                // position inside the array area (context.Column - area.StartColumn) is added to
                // it.
                FormulaValue2[] values = new FormulaValue2[columnRange[1] - columnRange[0] + 1];
                return new ArrayFormulaNode(cursor, new CellRangeCursor3(values, cursor, (FormulaValue2)null, cursor.IsDense() ? context.Column - area.StartColumn - columnRange[0] : -columnRange[0], cursor.Columns(), context.Column, false, cursor.IsDense(), new CallCounter(values.Length)), context);
            }
            // No usable range was found, so every position reads as the cursor's zero element.
            return new BroadcastArray(cursor.ZeroElement(), cursor.Layout(), cursor.Order(), 1, cursor.Columns());
        }
        if (cursor.IsRowVector()) {
            rowRange = new int[2];
            if (cursor.TryGetIndices(context, rowRange)) {
                // Same as the column case, but the rows are shifted through IsSparse, context.Row
                // and area.StartRow.
                FormulaValue2[] values = new FormulaValue2[rowRange[1] - rowRange[0] + 1];
                return new ArrayFormulaNode(cursor, new CellRangeCursor3(values, cursor, (FormulaValue2)null, cursor.IsSparse() ? context.Row - area.StartRow - rowRange[0] : -rowRange[0], cursor.Rows(), context.Row, true, cursor.IsSparse(), new CallCounter(values.Length)), context);
            }
            return new BroadcastArray(cursor.ZeroElement(), cursor.Layout(), cursor.Order(), cursor.Rows(), 1);
        }
        bounds = new int[4];
        if (cursor.TryGetBounds(context, bounds)) {
            // Only the outer array is sized here, with bounds[2] - bounds[0] + 1 entries. The row
            // width bounds[3] - bounds[1] + 1 is passed on to CellCursor3, and the row offset and
            // column offset are derived as in the vector cases.
            FormulaValue2[][] rows = new FormulaValue2[bounds[2] - bounds[0] + 1][];
            return new ArrayFormulaNode(cursor, new CellCursor3(rows, cursor, (FormulaValue2)null, bounds[3] - bounds[1] + 1, cursor.Rows(), cursor.Columns(), cursor.IsSparse() ? context.Row - area.StartRow - bounds[0] : -bounds[0], cursor.IsDense() ? context.Column - area.StartColumn - bounds[1] : -bounds[1], context.Row, context.Column, cursor.IsSparse(), cursor.IsDense()), context);
        }
        return new BroadcastArray(cursor.ZeroElement(), cursor.Layout(), cursor.Order(), cursor.Rows(), cursor.Columns());
    }

    /// <summary>
    /// Builds the result of a pairwise array operation. First, when TrackCache is on, it narrows
    /// CacheMode. Then it dispatches on the two shapes: equal shapes give an ArrayResultNode; a
    /// vector against a crossing shape gives a GridSelection over sliced vectors; and any size
    /// mismatch pads the smaller side with #N/A through the Extend* helpers, which clears the cache
    /// bit for the padded dimension. The result always covers the larger extent in each direction.
    /// </summary>
    public static Cursor2 CombineBroadcast(ValueKind6 kind, ValueKind4 order, Cursor2 left, Cursor2 right, EvalContext3 context, ICursorSet cursors) {
        // A difference in IsSparse between the operands removes Rows caching when the area has
        // more than one row, and a difference in IsDense removes Columns caching when it has more
        // than one column. From Both, a difference in one of them leaves the other mode, and a
        // difference in both leaves None; from Rows or Columns, the matching difference drops to
        // None.
        if (context.TrackCache) {
            switch (context.CacheMode) {
            case CacheKind.Both:
                if (context.ArrayArea.RowCount() > 1 && left.IsSparse() != right.IsSparse()) {
                    if (context.ArrayArea.ColumnCount() > 1 && left.IsDense() != right.IsDense()) {
                        context.CacheMode = CacheKind.None;
                    } else {
                        context.CacheMode = CacheKind.Columns;
                    }
                } else if (context.ArrayArea.ColumnCount() > 1 && left.IsDense() != right.IsDense()) {
                    context.CacheMode = CacheKind.Rows;
                }
                break;
            case CacheKind.Rows:
                if (context.ArrayArea.RowCount() > 1 && left.IsSparse() != right.IsSparse()) {
                    context.CacheMode = CacheKind.None;
                }
                break;
            case CacheKind.Columns:
                if (context.ArrayArea.ColumnCount() > 1 && left.IsDense() != right.IsDense()) {
                    context.CacheMode = CacheKind.None;
                }
                break;
            }
        }
        // A cursor for which IsColumnVector holds is handled as one row of Columns() elements, so
        // width is its length.
        if (left.IsColumnVector()) {
            int width = left.Columns();
            if (right.IsColumnVector()) {
                // Same length means element-by-element pairing with no padding.
                if (width == right.Columns()) {
                    return new ArrayResultNode(kind, order, left, right, cursors, context);
                }
                // The lengths differ, so the Columns bit is cleared and the shorter vector is
                // padded. For example, lengths 3 and 5 pad left to 5, so positions 3 and 4 read
                // #N/A.
                context.CacheMode &= ~CacheKind.Columns;
                if (width > right.Columns()) {
                    right = ExtendVector(kind, order, right, width);
                } else {
                    left = ExtendVector(kind, order, left, right.Columns());
                }
                return new ArrayResultNode(kind, order, left, right, cursors, context);
            }
            if (right.IsRowVector()) {
                // One row against one column crosses into a grid of right.Rows() x width; for
                // example, left 1x3 and right 4x1 give a 4x3 result.
                return new GridSelection(kind, order, ((ArrayRangeView2)left).Slice(context), ((ArrayRangeView2)right).Slice(context), cursors, context, right.Rows(), width);
            }
            // The vector's length matches the matrix width, so the vector is repeated over each of
            // right's rows.
            if (width == right.Columns()) {
                return new GridSelection(kind, order, ((ArrayRangeView2)left).Slice(context), right, cursors, context, right.Rows(), width);
            }
            context.CacheMode &= ~CacheKind.Columns;
            if (width > right.Columns()) {
                // The vector is longer than the matrix's columns, so the matrix is extended with
                // #N/A. ExtendColumns pads every row out to the vector's length.
                right = ExtendColumns(kind, order, right, width);
            } else {
                // The matrix is wider, so the vector is padded to the matrix width and the grid
                // keeps right's row count.
                width = right.Columns();
                left = ExtendVector(kind, order, left, width);
            }
            return new GridSelection(kind, order, ((ArrayRangeView2)left).Slice(context), right, cursors, context, right.Rows(), width);
        }
        // Mirror of the block above, with the single row on the right and a non-vector or
        // single-column cursor on the left.
        if (right.IsColumnVector()) {
            int rightWidth = right.Columns();
            // Left is a single column, so the grid is left.Rows() x rightWidth.
            if (left.IsRowVector()) {
                return new GridSelection(kind, order, ((ArrayRangeView2)left).Slice(context), ((ArrayRangeView2)right).Slice(context), cursors, context, left.Rows(), rightWidth);
            }
            if (rightWidth == left.Columns()) {
                return new GridSelection(kind, order, left, ((ArrayRangeView2)right).Slice(context), cursors, context, left.Rows(), rightWidth);
            }
            // Width mismatch: the Columns bit is cleared and whichever side is narrower is padded
            // to the wider width.
            context.CacheMode &= ~CacheKind.Columns;
            if (rightWidth > left.Columns()) {
                left = ExtendColumns(kind, order, left, rightWidth);
            } else {
                rightWidth = left.Columns();
                right = ExtendVector(kind, order, right, rightWidth);
            }
            return new GridSelection(kind, order, left, ((ArrayRangeView2)right).Slice(context), cursors, context, left.Rows(), rightWidth);
        }
        // A cursor for which IsRowVector holds is handled as one column of Rows() elements, so
        // height is its length.
        if (left.IsRowVector()) {
            int height = left.Rows();
            if (right.IsRowVector()) {
                if (height == right.Rows()) {
                    return new ArrayResultNode(kind, order, left, right, cursors, context);
                }
                // The heights differ, so the Rows bit is cleared and the shorter column is padded
                // with #N/A.
                context.CacheMode &= ~CacheKind.Rows;
                if (height > right.Rows()) {
                    right = ExtendVector(kind, order, right, height);
                } else {
                    height = right.Rows();
                    left = ExtendVector(kind, order, left, height);
                }
                return new ArrayResultNode(kind, order, left, right, cursors, context);
            }
            // The column's height matches the matrix, so it is repeated across each of right's
            // columns.
            if (height == right.Rows()) {
                return new GridSelection(kind, order, ((ArrayRangeView2)left).Slice(context), right, cursors, context, height, right.Columns());
            }
            // Height mismatch: the Rows bit is cleared, and either the matrix gets extra #N/A rows
            // or the column is padded to the matrix height.
            context.CacheMode &= ~CacheKind.Rows;
            if (height > right.Rows()) {
                right = ExtendRows(kind, order, right, height);
            } else {
                height = right.Rows();
                left = ExtendVector(kind, order, left, height);
            }
            return new GridSelection(kind, order, ((ArrayRangeView2)left).Slice(context), right, cursors, context, height, right.Columns());
        }
        if (right.IsRowVector()) {
            // Right is sliced before its height is read, so the comparisons below use the sliced
            // height.
            right = ((ArrayRangeView2)right).Slice(context);
            int rightHeight = right.Rows();
            if (rightHeight == left.Rows()) {
                return new GridSelection(kind, order, left, right, cursors, context, rightHeight, left.Columns());
            }
            context.CacheMode &= ~CacheKind.Rows;
            if (rightHeight > left.Rows()) {
                left = ExtendRows(kind, order, left, rightHeight);
            } else {
                rightHeight = left.Rows();
                right = ExtendVector(kind, order, right, rightHeight);
            }
            return new GridSelection(kind, order, left, right, cursors, context, rightHeight, left.Columns());
        }
        // Both operands are full matrices from here on.
        int rows = left.Rows();
        int columns = left.Columns();
        if (rows == right.Rows()) {
            if (columns == right.Columns()) {
                return new ArrayResultNode(kind, order, left, right, cursors, context);
            }
            // Same row count, different widths: only the narrower matrix is widened.
            context.CacheMode &= ~CacheKind.Columns;
            if (columns > right.Columns()) {
                right = ExtendColumns(kind, order, right, columns);
            } else {
                columns = right.Columns();
                left = ExtendColumns(kind, order, left, columns);
            }
            return new ArrayResultNode(kind, order, left, right, cursors, context);
        }
        // Same width, different row counts: only the shorter matrix gets extra rows.
        if (columns == right.Columns()) {
            context.CacheMode &= ~CacheKind.Rows;
            if (rows > right.Rows()) {
                right = ExtendRows(kind, order, right, rows);
            } else {
                rows = right.Rows();
                left = ExtendRows(kind, order, left, rows);
            }
            return new ArrayResultNode(kind, order, left, right, cursors, context);
        }
        // Both dimensions differ, so no caching mode survives. The result takes the larger extent
        // on each axis; for example, left 2x5 and right 3x4 extend right to 5 columns and left to
        // 3 rows, giving two 3x5 operands.
        context.CacheMode = CacheKind.None;
        if (rows > right.Rows()) {
            if (columns > right.Columns()) {
                // Left is larger both ways, so only right grows.
                right = ExtendBoth(kind, order, right, rows, columns);
            } else {
                columns = right.Columns();
                left = ExtendColumns(kind, order, left, columns);
                right = ExtendRows(kind, order, right, rows);
            }
            return new ArrayResultNode(kind, order, left, right, cursors, context);
        }
        if (columns > right.Columns()) {
            rows = right.Rows();
            right = ExtendColumns(kind, order, right, columns);
            left = ExtendRows(kind, order, left, rows);
        } else {
            // Right is at least as large both ways, so only left grows.
            rows = right.Rows();
            columns = right.Columns();
            left = ExtendBoth(kind, order, left, rows, columns);
        }
        return new ArrayResultNode(kind, order, left, right, cursors, context);
    }

    /// <summary>
    /// Pairs elements by linear position instead of by shape. A non-vector operand is viewed
    /// through Window(0, Count(), flag) as a vector over all its elements. The flag is false when
    /// the other side is a column vector and true otherwise, so both sides run in the same
    /// direction; two matrices are both windowed with true.
    /// </summary>
    public static Cursor2 CombineLinear(ValueKind6 kind, ValueKind4 order, Cursor2 left, Cursor2 right, EvalContext3 context, ICursorSet cursors) {
        if (left.IsColumnVector()) {
            if (right.IsColumnVector()) {
                return new ArrayResultNode(kind, order, left, right, cursors, context);
            }
            return new ArrayResultNode(kind, order, left, right.Window(0, right.Count(), false), cursors, context);
        }
        if (left.IsRowVector()) {
            if (right.IsRowVector()) {
                return new ArrayResultNode(kind, order, left, right, cursors, context);
            }
            return new ArrayResultNode(kind, order, left, right.Window(0, right.Count(), true), cursors, context);
        }
        if (right.IsColumnVector()) {
            return new ArrayResultNode(kind, order, left.Window(0, left.Count(), false), right, cursors, context);
        }
        if (right.IsRowVector()) {
            return new ArrayResultNode(kind, order, left.Window(0, left.Count(), true), right, cursors, context);
        }
        return new ArrayResultNode(kind, order, left.Window(0, left.Count(), true), right.Window(0, right.Count(), true), cursors, context);
    }

    /// <summary>
    /// Writes the cursor's stored elements into target by LinearIndex and fills the gaps before,
    /// between and after them with one fill value. The fill is resolved at most once, on first
    /// need; a null token becomes missingValue and a null value becomes emptyValue. For example, a
    /// target of length 5 with stored elements at 1 and 3 ends up as fill, e1, fill, e3, fill.
    /// </summary>
    public static void FillRowValues(Cursor2 cursor, object[] target, EvalContext3 context, object emptyValue, object missingValue) {
        object fill;
        // next is the first target slot not yet written.
        int next = 0;
        int index;
        object value;
        bool fillPending = true;
        fill = null;
        cursor.Reset();
        while (cursor.MoveNext()) {
            index = cursor.LinearIndex();
            FormulaValue2 token;
            if (next < index) {
                if (fillPending) {
                    fillPending = false;
                    // Position -1 is the request this method uses for gap fill, and -2 (below) is
                    // used for the current element.
                    token = context.ResolveValue(cursor, -1, 0, true);
                    if (token == null) {
                        fill = missingValue;
                    } else {
                        fill = token.GetValueFor(context);
                        if (fill == null) {
                            fill = emptyValue;
                        }
                    }
                }
                // The fill is null only when the matching missingValue or emptyValue argument is
                // null, and then gap slots keep whatever target already held.
                if (fill != null) {
                    // The element lies past the end of target, so the remaining slots are filled
                    // and the method stops without writing the element.
                    if (index >= target.Length) {
                        ArrayUtil.FillObjects(target, next, target.Length, fill);
                        return;
                    }
                    ArrayUtil.FillObjects(target, next, index, fill);
                }
                // Gap covered, so next moves past the element written below.
                next = index + 1;
            } else {
                next++;
            }
            FormulaValue2 element = context.ResolveValue(cursor, -2, 0, true);
            if (element == null) {
                value = missingValue;
            } else {
                value = element.GetValueFor(context);
                if (value == null) {
                    value = emptyValue;
                }
            }
            target[index] = value;
            // Target is full; any later cursor elements are ignored.
            if (next >= target.Length) {
                return;
            }
        }
        // Covers the trailing gap after the last stored element, resolving the fill here if no
        // inner gap needed it.
        if (next < target.Length) {
            if (fillPending) {
                FormulaValue2 token = context.ResolveValue(cursor, -1, 0, true);
                if (token == null) {
                    fill = missingValue;
                } else {
                    fill = token.GetValueFor(context);
                    if (fill == null) {
                        fill = emptyValue;
                    }
                }
            }
            if (fill != null) {
                ArrayUtil.FillObjects(target, next, target.Length, fill);
            }
        }
    }

    /// <summary>
    /// Only the outermost call sets InArrayEvaluation and the array area; nested calls go straight
    /// to EvaluateArray. When the area is empty or invalid, the current cell is used as a one-cell
    /// area, and afterwards the saved area is put back and InArrayEvaluation is reset to false.
    /// </summary>
    public static Cursor2 EvaluateArrayFormula(FormulaValue2 value, EvalContext3 context) {
        if (context.InArrayEvaluation) {
            return context.EvaluateArray(value, ToFlags(ValueKind6.Array) | 1);
        }
        context.InArrayEvaluation = true;
        Aspose.Cells.CellArea area = context.ArrayArea;
        if (area.IsEmpty() || area.IsInvalid()) {
            context.ArrayArea = Aspose.Cells.CellArea.FromCell(context.Row, context.Column);
        }
        Cursor2 result = context.EvaluateArray(value, ToFlags(ValueKind6.Array) | 1);
        context.InArrayEvaluation = false;
        context.ArrayArea = area;
        return result;
    }

    /// <summary>
    /// Replaces every slot of rows that is the same object as placeholder with the stored value of
    /// the matching worksheet cell, or with null when no record exists. Slot (r, c) maps to cell
    /// (firstRow + r, firstColumn + c). Without array info, the context's own Cells are used; with
    /// an invalid sheet index, rows is left unchanged.
    /// </summary>
    public static void ResolvePlaceholders(CellRange range, object[][] rows, object placeholder, EvalContext3 context) {
        ArrayCellInfo info = range.GetArrayInfo((EvalContext2)context);
        int column, index;
        object[] row, values;
        CellRecord4 key;
        Aspose.Cells.CellValue cellValue;
        Aspose.Cells.Cells cells;
        int rowEnd, sheet, rowIndex, valueRow, rowCount;
        CellRecord4 record, found;
        int firstRow = range.FirstRow();
        int firstColumn = range.FirstColumn();
        // key and cellValue are reused for every lookup, so each value is read out before the next
        // lookup.
        key = new CellRecord4();
        cellValue = new Aspose.Cells.CellValue();
        if (info == null) {
            cells = context.Cells;
        } else if (context.Workbook.IsValidSheetIndex(info.SheetIndex)) {
            // For a multi-sheet reference, rows holds one block of RowCount rows per sheet,
            // stacked in sheet order. For example, with 2 sheets and RowCount 3, rows 0-2 come
            // from StartSheet and rows 3-5 come from the next sheet.
            if (info.StartSheet < info.EndSheet) {
                rowCount = range.RowCount();
                rowEnd = rowCount;
                for (sheet = info.StartSheet; sheet <= info.EndSheet; sheet++) {
                    cells = context.Workbook.Worksheets[sheet].Cells;
                    for (rowIndex = rowEnd - rowCount; rowIndex < rowEnd; rowIndex++) {
                        row = rows[rowIndex];
                        if (row != null) {
                            for (column = row.Length - 1; column > -1; column--) {
                                if (row[column] == placeholder) {
                                    // The column is narrowed to short to fit the key's Column
                                    // field.
                                    key.Column = (short)(column + firstColumn);
                                    // rowIndex - (rowEnd - rowCount) is the row's position inside
                                    // its own sheet block, so each block starts again at firstRow.
                                    record = cells.Rows.Store.FindRecord(firstRow + rowIndex - (rowEnd - rowCount), key, 4);
                                    if (record != null) {
                                        // ReadValue decodes the record's type and data into the
                                        // shared cellValue; its Value is stored in the slot before
                                        // the next lookup overwrites it.
                                        CellRecord4.ReadValue(record.Type, record.Data, true, cellValue);
                                        row[column] = cellValue.Value;
                                    } else {
                                        row[column] = null;
                                    }
                                }
                            }
                        }
                    }
                    // Moves the window to the next sheet's block of rows.
                    rowEnd += rowCount;
                }
                return;
            }
            // Single-sheet reference: falls through to the shared scan below, using that sheet's
            // Cells.
            cells = context.Workbook.Worksheets[info.StartSheet].Cells;
        } else {
            return;
        }
        // Each slot is handled on its own, so the backward order of the scan does not change the
        // result.
        for (valueRow = rows.Length - 1; valueRow > -1; valueRow--) {
            values = rows[valueRow];
            if (values != null) {
                for (index = values.Length - 1; index > -1; index--) {
                    if (values[index] == placeholder) {
                        key.Column = (short)(index + firstColumn);
                        found = cells.Rows.Store.FindRecord(firstRow + valueRow, key, 4);
                        if (found != null) {
                            CellRecord4.ReadValue(found.Type, found.Data, true, cellValue);
                            values[index] = cellValue.Value;
                        } else {
                            values[index] = null;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// int.MaxValue for both limits means no truncation.
    /// </summary>
    public static object[][] ToValueMatrix(Cursor2 cursor, EvalContext3 context, object emptyValue, object missingValue) {
        return ToValueMatrix(cursor, context, int.MaxValue, int.MaxValue, emptyValue, missingValue);
    }

    /// <summary>
    /// Converts the cursor into a jagged matrix of plain values, with gaps covered by one lazily
    /// resolved fill. A value of 0 or less for maxRows or maxColumns means no limit. Whole gap rows
    /// all reference one shared array (fillCell or fillRow), so writing into one of them changes
    /// all of them.
    /// </summary>
    public static object[][] ToValueMatrix(Cursor2 cursor, EvalContext3 context, int maxRows, int maxColumns, object emptyValue, object missingValue) {
        object fill;
        object[][] rows;
        int rowIndex, nextColumn, width;
        object[] currentRow;
        int column;
        object[] fillRow;
        int row;
        bool fillPending, repositioned;
        bool truncated;
        object value;
        if (cursor.IsColumnVector()) {
            // A cursor for which IsColumnVector holds becomes a single row whose length is capped
            // by maxColumns.
            object[] single = new object[maxColumns <= 0 ? cursor.Columns() : System.Math.Min(maxColumns, cursor.Columns())];
            FillRowValues(cursor, single, context, emptyValue, missingValue);
            return new object[][]{single};
        }
        rows = new object[maxRows <= 0 ? cursor.Rows() : System.Math.Min(maxRows, cursor.Rows())][];
        // A cursor for which IsRowVector holds becomes one single-value array per row, and skipped
        // rows share fillCell.
        if (cursor.IsRowVector()) {
            int next = 0;
            bool cellFillPending = true;
            object[] fillCell = null;
            cursor.Reset();
            while (cursor.MoveNext()) {
                int index = cursor.LinearIndex();
                FormulaValue2 token;
                if (next < index) {
                    if (cellFillPending) {
                        cellFillPending = false;
                        object fillValue;
                        token = context.ResolveValue(cursor, -1, 0, true);
                        if (token == null) {
                            fillValue = missingValue;
                        } else {
                            fillValue = token.GetValueFor(context);
                            if (fillValue == null) {
                                fillValue = emptyValue;
                            }
                        }
                        fillCell = new object[]{fillValue};
                    }
                    // A stored row lies past the cap, so the remaining rows are filled and the
                    // result is returned.
                    if (index >= rows.Length) {
                        ArrayUtil.FillObjects(rows, next, rows.Length, fillCell);
                        return rows;
                    }
                    ArrayUtil.FillObjects(rows, next, index, fillCell);
                    next = index + 1;
                } else {
                    next++;
                }
                FormulaValue2 element = context.ResolveValue(cursor, -2, 0, true);
                // Unlike the other branches, a null element is stored as NullTypeMarker.NullTagged
                // and a null value is kept as null instead of emptyValue.
                rows[index] = new object[]{element == null ? NullTypeMarker.NullTagged : element.GetValueFor(context)};
                if (next == rows.Length) {
                    return rows;
                }
            }
            if (next < rows.Length) {
                if (cellFillPending) {
                    object fillValue;
                    FormulaValue2 token = context.ResolveValue(cursor, -1, 0, true);
                    if (token == null) {
                        fillValue = missingValue;
                    } else {
                        fillValue = token.GetValueFor(context);
                        if (fillValue == null) {
                            fillValue = emptyValue;
                        }
                    }
                    fillCell = new object[]{fillValue};
                }
                ArrayUtil.FillObjects(rows, next, rows.Length, fillCell);
            }
        } else {
            // When maxColumns is smaller than the cursor's width, rows are cut to maxColumns, and
            // elements past that width must be skipped.
            width = cursor.Columns();
            if (maxColumns > 0 && maxColumns < width) {
                truncated = true;
                width = maxColumns;
            } else {
                truncated = false;
            }
            rowIndex = 0;
            nextColumn = 0;
            fillPending = true;
            fill = null;
            fillRow = null;
            currentRow = null;
            cursor.Reset();
            repositioned = false;
            // When repositioned is set, the position left by HasElement is read directly and
            // MoveNext is not called for that turn.
            while (repositioned || cursor.MoveNext()) {
                repositioned = false;
                row = cursor.CurrentRow();
                column = cursor.CurrentColumn();
                FormulaValue2 token;
                // The element sits on a later row, so the open row is closed, any whole rows in
                // between are filled, and a new row is started at this row.
                if (rowIndex < row) {
                    if (fillPending) {
                        fillPending = false;
                        token = context.ResolveValue(cursor, -1, 0, true);
                        if (token == null) {
                            fill = missingValue;
                        } else {
                            fill = token.GetValueFor(context);
                            if (fill == null) {
                                fill = emptyValue;
                            }
                        }
                    }
                    // A nextColumn above 0 means the open row has been started, so its tail is
                    // filled before moving to the next row.
                    if (nextColumn > 0) {
                        if (fill != null) {
                            ArrayUtil.FillObjects(currentRow, nextColumn, width, fill);
                        }
                        rowIndex++;
                    }
                    if (rowIndex < row) {
                        if (fillRow == null) {
                            fillRow = new object[width];
                            if (fill != null) {
                                ArrayUtil.FillObjects(fillRow, 0, width, fill);
                            }
                        }
                        // The gap rows run past the capped row count, so the rest is filled and
                        // the result is returned.
                        if (row >= rows.Length) {
                            ArrayUtil.FillObjects(rows, rowIndex, rows.Length, fillRow);
                            return rows;
                        }
                        ArrayUtil.FillObjects(rows, rowIndex, row, fillRow);
                        rowIndex = row;
                    }
                    currentRow = new object[width];
                    rows[row] = currentRow;
                    // With truncation, an element whose column is past the cut makes the whole new
                    // row fill, and the cursor jumps to column 0 of the next row. If HasElement
                    // finds nothing there, the loop ends and the trailing fill takes over.
                    if (truncated && column >= width) {
                        if (fill != null) {
                            ArrayUtil.FillObjects(currentRow, 0, width, fill);
                        }
                        rowIndex++;
                        nextColumn = 0;
                        if (!cursor.HasElement(rowIndex, 0)) {
                            break;
                        }
                        repositioned = true;
                        continue;
                    }
                    // Fills the leading columns before the first stored element of the new row.
                    if (column > 0 && fill != null) {
                        ArrayUtil.FillObjects(currentRow, 0, column, fill);
                    }
                    nextColumn = column + 1;
                } else if (nextColumn < column) {
                    if (fillPending) {
                        fillPending = false;
                        token = context.ResolveValue(cursor, -1, 0, true);
                        if (token == null) {
                            fill = missingValue;
                        } else {
                            fill = token.GetValueFor(context);
                            if (fill == null) {
                                fill = emptyValue;
                            }
                        }
                    }
                    // A nextColumn of 0 means the previous row was completed, so this element
                    // opens a fresh row.
                    if (nextColumn == 0) {
                        currentRow = new object[width];
                        rows[row] = currentRow;
                    }
                    if (truncated && column >= width) {
                        if (fill != null) {
                            ArrayUtil.FillObjects(currentRow, nextColumn, width, fill);
                        }
                        rowIndex++;
                        nextColumn = 0;
                        if (!cursor.HasElement(rowIndex, 0)) {
                            break;
                        }
                        repositioned = true;
                        continue;
                    }
                    if (fill != null) {
                        ArrayUtil.FillObjects(currentRow, nextColumn, column, fill);
                    }
                    nextColumn = column + 1;
                } else if (column == 0) {
                    currentRow = new object[width];
                    rows[row] = currentRow;
                    nextColumn = 1;
                } else {
                    nextColumn++;
                }
                FormulaValue2 element = context.ResolveValue(cursor, -2, 0, true);
                if (element == null) {
                    value = missingValue;
                } else {
                    value = element.GetValueFor(context);
                    if (value == null) {
                        value = emptyValue;
                    }
                }
                currentRow[column] = value;
                // Row complete. With truncation, the cursor still holds elements past the cut, so
                // it is moved to column 0 of the next row; for example, with a width cut from 5 to
                // 3, this happens after column 2 is written.
                if (nextColumn >= width) {
                    rowIndex++;
                    nextColumn = 0;
                    // The row cap is reached, and any remaining cursor elements are ignored.
                    if (rowIndex >= rows.Length) {
                        return rows;
                    }
                    if (truncated) {
                        if (!cursor.HasElement(rowIndex, 0)) {
                            break;
                        }
                        repositioned = true;
                    }
                }
            }
            // Trailing fill: closes a partly written row, then fills all remaining rows with the
            // shared fillRow.
            if (rowIndex < rows.Length) {
                if (fillPending) {
                    FormulaValue2 token = context.ResolveValue(cursor, -1, 0, true);
                    if (token == null) {
                        fill = missingValue;
                    } else {
                        fill = token.GetValueFor(context);
                        if (fill == null) {
                            fill = emptyValue;
                        }
                    }
                }
                if (nextColumn > 0) {
                    if (fill != null) {
                        ArrayUtil.FillObjects(currentRow, nextColumn, width, fill);
                    }
                    rowIndex++;
                }
                if (rowIndex < rows.Length) {
                    if (fillRow == null) {
                        fillRow = new object[width];
                        if (fill != null) {
                            ArrayUtil.FillObjects(fillRow, 0, width, fill);
                        }
                    }
                    ArrayUtil.FillObjects(rows, rowIndex, rows.Length, fillRow);
                }
            }
        }
        return rows;
    }

    /// <summary>
    /// Copies count positions from linear position start into target at offset, and writes fill at
    /// positions with no stored element. The fill is the evaluated ZeroElement when evaluate is
    /// true and stays null otherwise. stop is the next stored index, capped at end. For example,
    /// start 0, count 5 and stored elements at 2 and 4 give fill, fill, e2, fill, e4.
    /// </summary>
    public static void CopyElements(Cursor2 cursor, int start, FormulaValue2[] target, int offset, int count, EvalContext3 context, bool evaluate) {
        bool fillPending = evaluate;
        FormulaValue2 fill = null;
        int end = start + count;
        int stop = end;
        // A start of 0 rewinds the cursor to its first stored element. Otherwise HasIndex(start)
        // positions it; when that returns false, stop stays at end and the whole range is written
        // as fill.
        if (start == 0) {
            cursor.Reset();
            if (cursor.MoveNext()) {
                stop = System.Math.Min(cursor.LinearIndex(), end);
            }
        } else if (cursor.HasIndex(start)) {
            stop = System.Math.Min(cursor.LinearIndex(), end);
        }
        while (true) {
            if (start < stop) {
                if (fillPending) {
                    fill = cursor.ZeroElement().Evaluate(context);
                    fillPending = false;
                }
                int gap = stop - start;
                // A one-slot gap is written directly instead of through FillObjects.
                if (gap == 1) {
                    target[offset++] = fill;
                    start++;
                } else {
                    ArrayUtil.FillObjects(target, offset, offset + gap, fill);
                    offset += gap;
                    start += gap;
                }
                // The gap is consumed, so start and stop meet at the stored element.
                stop = start;
            }
            if (stop == end) {
                break;
            }
            // The stored element is copied as it is, or after evaluation when evaluate is true.
            target[offset++] = !evaluate ? cursor.CurrentElement() : cursor.CurrentElement().Evaluate(context);
            start++;
            if (cursor.MoveNext()) {
                stop = System.Math.Min(cursor.LinearIndex(), end);
            } else {
                stop = end;
            }
        }
    }

    /// <summary>
    /// Runs mutator over the cursor's elements and returns the first result that is an error or a
    /// true BoolValue, or null when none is. Apply always runs first, and a single-element cursor
    /// goes straight to Replace. Two shortcuts visit only stored elements when mutator.Remove
    /// accepts the cursor's gap value. Otherwise a full walk passes each run of missing positions
    /// once to ReplaceAt together with its length.
    /// </summary>
    public static FormulaValue2 ApplyMutator(Cursor2 cursor, IContentMutator mutator, EvalContext3 context, bool restart) {
        mutator.Apply(cursor, context);
        if (cursor.IsScalar()) {
            return mutator.Replace(cursor.GetElement(0, 0), context);
        }
        context.Workbook.CheckInterrupt(3);
        FormulaValue2 result;
        if (cursor.HasCurrent()) {
            int firstRow = cursor.FirstRow();
            // A negative FirstRow is taken as no stored content, so the whole Count goes to
            // ReplaceAt with the zero element.
            if (firstRow < 0) {
                return mutator.ReplaceAt(cursor.ZeroElement(), context, cursor.Count());
            }
            // The stored bounds do not reach every edge of the shape, so some positions hold the
            // zero element; if Remove accepts it, those positions are not reported.
            if (firstRow > 0 || cursor.FirstColumn() > 0 || cursor.LastRow() < cursor.Rows() - 1 || cursor.LastColumn() < cursor.Columns() - 1) {
                if (mutator.Remove(cursor.ZeroElement())) {
                    if (restart) {
                        cursor.Reset();
                    }
                    while (cursor.MoveNext()) {
                        context.Workbook.CheckInterrupt(150);
                        result = mutator.Replace(cursor.CurrentElement(), context);
                        if (result != null) {
                            // A non-null result that is not an error is cast to BoolValue, and the
                            // cast throws InvalidCastException for any other type.
                            if (result.IsError() || ((BoolValue)result).IsTrue()) {
                                return result;
                            }
                        }
                    }
                    return null;
                }
            }
        }
        // Same shortcut with the cursor's OneElement, used only when it is present and not blank,
        // and evaluated before Remove is asked.
        FormulaValue2 fill = cursor.OneElement();
        if (fill != null && !fill.IsBlank(context, false)) {
            fill = fill.Evaluate(context);
            if (mutator.Remove(fill)) {
                if (restart) {
                    cursor.Reset();
                }
                while (cursor.MoveNext()) {
                    context.Workbook.CheckInterrupt(150);
                    result = mutator.Replace(cursor.CurrentElement(), context);
                    if (result != null) {
                        if (result.IsError() || ((BoolValue)result).IsTrue()) {
                            return result;
                        }
                    }
                }
                return null;
            }
        }
        bool fillPending = true;
        fill = null;
        // restart false continues from the cursor's current position, and the first expected index
        // is the one just after it.
        if (cursor.IsColumnVector() || cursor.IsRowVector()) {
            int next;
            if (restart) {
                cursor.Reset();
                next = 0;
            } else {
                next = cursor.LinearIndex() + 1;
            }
            while (cursor.MoveNext()) {
                context.Workbook.CheckInterrupt(150);
                if (fillPending) {
                    int index = cursor.LinearIndex();
                    // A gap of index - next positions is reported once through ReplaceAt, using
                    // the zero element with its flags cleared to 0.
                    if (index > next) {
                        if (fill == null) {
                            fill = cursor.ZeroElement();
                            fill.SetFlags(0);
                        }
                        result = mutator.ReplaceAt(fill, context, index - next);
                        // A null result keeps gap reporting on; any other non-stopping result
                        // turns it off for the rest of the walk.
                        if (result == null) {
                            next = index + 1;
                        } else {
                            if (result.IsError() || ((BoolValue)result).IsTrue()) {
                                return result;
                            }
                            fillPending = false;
                        }
                    } else {
                        next++;
                    }
                }
                result = mutator.Replace(cursor.CurrentElement(), context);
                if (result != null) {
                    if (result.IsError() || ((BoolValue)result).IsTrue()) {
                        return result;
                    }
                }
            }
            // Reports the trailing gap after the last stored element and returns ReplaceAt's
            // result directly.
            if (fillPending) {
                int total = cursor.Count();
                if (next < total) {
                    if (fill == null) {
                        fill = cursor.ZeroElement();
                    }
                    return mutator.ReplaceAt(fill, context, total - next);
                }
            }
        } else {
            // Same walk in two dimensions, tracking the expected (nextRow, nextColumn) instead of
            // one index.
            int columns = cursor.Columns();
            int nextRow, nextColumn;
            if (restart) {
                cursor.Reset();
                nextRow = 0;
                nextColumn = 0;
            } else {
                nextColumn = cursor.CurrentColumn() + 1;
                if (nextColumn == columns) {
                    nextColumn = 0;
                    nextRow = cursor.CurrentRow() + 1;
                } else {
                    nextRow = cursor.CurrentRow();
                }
            }
            while (cursor.MoveNext()) {
                context.Workbook.CheckInterrupt(150);
                if (fillPending) {
                    int row = cursor.CurrentRow();
                    int column = cursor.CurrentColumn();
                    if (row != nextRow || column != nextColumn) {
                        if (fill == null) {
                            fill = cursor.ZeroElement();
                            fill.SetFlags(0);
                        }
                        // The gap length is the row-major distance. For example, with 4 columns,
                        // an expected (1,3) and an element at (2,1) give 1*4 + (1-3) = 2 skipped
                        // positions, (1,3) and (2,0).
                        result = mutator.ReplaceAt(fill, context, (row - nextRow) * columns + (column - nextColumn));
                        if (result == null) {
                            nextColumn = column + 1;
                            if (nextColumn == columns) {
                                nextRow = row + 1;
                                nextColumn = 0;
                            } else {
                                nextRow = row;
                            }
                        } else {
                            if (result.IsError() || ((BoolValue)result).IsTrue()) {
                                return result;
                            }
                            fillPending = false;
                        }
                    } else {
                        // No gap: the expected position advances one column and wraps to the next
                        // row at the row's end.
                        nextColumn++;
                        if (nextColumn == columns) {
                            nextRow++;
                            nextColumn = 0;
                        }
                    }
                }
                result = mutator.Replace(cursor.CurrentElement(), context);
                if (result != null) {
                    if (result.IsError() || ((BoolValue)result).IsTrue()) {
                        return result;
                    }
                }
            }
            if (fillPending) {
                int rows = cursor.Rows();
                if (nextRow != rows) {
                    if (fill == null) {
                        fill = cursor.ZeroElement();
                    }
                    // The trailing count is row-major too. For example, 3 rows, 4 columns and
                    // expected (2,1) give (3-2)*4 - 1 = 3 positions.
                    return mutator.ReplaceAt(fill, context, (rows - nextRow) * columns - nextColumn);
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Builds a cursor of the given length in which the count positions listed from indices[start]
    /// hold value and all others hold fill. No positions gives an all-fill broadcast; one position
    /// gives a single-position CellRange3; count equal to length gives an all-value broadcast.
    /// Fewer than 10 positions keep an explicit index list. Otherwise consecutive indices are
    /// packed into runs, falling back to the index list when more runs are needed than the cap
    /// allows.
    /// </summary>
    internal static Cursor2 CreateFromIndices(ValueKind6 kind, ValueKind4 order, int[] indices, FormulaValue2 value, FormulaValue2 fill, int start, int count, int offset, int length, bool vertical) {
        if (count == 0) {
            if (vertical) {
                return new BroadcastArray(fill, kind, order, length, 1);
            }
            return new BroadcastArray(fill, kind, order, 1, length);
        }
        if (count == 1) {
            if (vertical) {
                // The single position is indices[start] shifted by offset.
                return new CellRange3(kind, order, value, fill, length, 1, indices[start] - offset, 0, 0, 0, false, false, false);
            }
            return new CellRange3(kind, order, value, fill, 1, length, 0, indices[start] - offset, 0, 0, false, false, false);
        }
        if (count == length) {
            if (vertical) {
                return new BroadcastArray(value, kind, order, length, 1);
            }
            return new BroadcastArray(value, kind, order, 1, length);
        }
        int runCount, current;
        int[] starts, ends, trimmed;
        if (count < 10) {
            if (count < indices.Length) {
                // The index array is trimmed to its first count entries before it is handed to
                // IndexRunRange.
                int[] copy = new int[count];
                System.Array.Copy(indices, 0, copy, 0, count);
                indices = copy;
            }
            return new IndexRunRange(kind, order, fill, value, indices, vertical, offset, length, -1, false);
        }
        // Up to count/4 runs are allowed, so a run must hold 4 indices on average for packing to
        // be used. For example, count 20 allows 5 runs, and indices 0-9 plus 20-29 pack into
        // [0,10) and [20,30).
        starts = new int[count >> 2];
        ends = new int[starts.Length];
        current = indices[start];
        runCount = 0;
        starts[0] = current;
        current++;
        {
            int[] copy;
            int stop = start + count;
            start++;
            for (; start < stop; start++) {
                if (indices[start] == current) {
                    current++;
                } else {
                    // The run ends at current, which is exclusive: one past its last index.
                    ends[runCount] = current;
                    runCount++;
                    if (runCount < starts.Length) {
                        current = indices[start];
                        starts[runCount] = current;
                        current++;
                    } else {
                        // The run cap is exceeded, so packing is abandoned and the explicit index
                        // list is used.
                        if (count < indices.Length) {
                            copy = new int[count];
                            System.Array.Copy(indices, 0, copy, 0, count);
                            indices = copy;
                        }
                        return new IndexRunRange(kind, order, fill, value, indices, vertical, offset, length, -1, false);
                    }
                }
            }
        }
        ends[runCount] = current;
        runCount++;
        // Fewer runs than the cap, so both arrays are trimmed to the runs actually used.
        if (runCount < starts.Length) {
            trimmed = new int[runCount];
            System.Array.Copy(starts, 0, trimmed, 0, runCount);
            starts = trimmed;
            trimmed = new int[runCount];
            System.Array.Copy(ends, 0, trimmed, 0, runCount);
            ends = trimmed;
        }
        return new IntRangeCursor(kind, order, fill, value, starts, ends, offset, length, vertical, -1, false);
    }

    /// <summary>
    /// Finds the positions in [begin, end) where values holds the very object match, using
    /// reference equality, and builds a cursor of length holding match there and fill elsewhere.
    /// limit caps the number of runs kept: negative means no cap, 0 gives all fill, and 1 keeps
    /// only the first match. Dense matches become runs, and sparse ones become a sorted position
    /// list.
    /// </summary>
    internal static Cursor2 CreateFromMatches(ValueKind6 kind, ValueKind4 order, FormulaValue2[] values, FormulaValue2 match, FormulaValue2 fill, int limit, int begin, int end, int offset, int length, bool vertical, int anchor, bool anchored) {
        int runCount;
        int matchCount = end - begin;
        // A range of exactly one position is returned as a single-position cursor at begin.
        if (matchCount == 1) {
            if (vertical) {
                return new CellRange3(kind, order, match, fill, length, 1, begin - offset, 0, anchor, 0, anchored, false, false);
            }
            return new CellRange3(kind, order, match, fill, 1, length, 0, begin - offset, 0, anchor, false, anchored, false);
        }
        if (limit == 0) {
            if (vertical) {
                return new BroadcastArray(fill, kind, order, length, 1);
            }
            return new BroadcastArray(fill, kind, order, 1, length);
        }
        if (limit == 1) {
            for (; begin < end; begin++) {
                if (object.ReferenceEquals(values[begin], match)) {
                    if (vertical) {
                        return new CellRange3(kind, order, match, fill, length, 1, begin - offset, 0, anchor, 0, anchored, false, false);
                    }
                    return new CellRange3(kind, order, match, fill, 1, length, 0, begin - offset, 0, anchor, false, anchored, false);
                }
            }
        }
        // The run capacity is a quarter of the range, further capped by limit when limit is not
        // negative; for example, a range of 40 with limit 3 allows 3 runs.
        int[] starts = new int[limit < 0 ? matchCount >> 2 : System.Math.Min(limit, matchCount >> 2)];
        int[] positions;
        int[] ends = new int[starts.Length];
        matchCount = 0;
        runCount = 0;
        bool inRun = false;
        for (; begin < end; begin++) {
            if (object.ReferenceEquals(values[begin], match)) {
                matchCount++;
                if (!inRun) {
                    // All run slots are used, so scanning stops at the first position of the extra
                    // run.
                    if (runCount == starts.Length) {
                        break;
                    }
                    inRun = true;
                    starts[runCount] = begin;
                }
            } else if (inRun) {
                // ends holds exclusive ends, so a run covering 4 to 6 stores 4 and 7.
                ends[runCount] = begin;
                inRun = false;
                runCount++;
            }
        }
        int run;
        int[] trimmed;
        int[] allPositions;
        // The range ended inside a run, so that run is closed at end.
        if (inRun) {
            ends[runCount] = end;
            runCount++;
        } else if (begin < end) {
            positions = new int[limit < 0 ? matchCount + end - begin : limit];
            runCount = 0;
            for (run = 0; run < starts.Length; run++) {
                matchCount = starts[run];
                positions[runCount++] = matchCount;
                matchCount++;
                int runEnd = ends[run];
                if (matchCount < runEnd) {
                    do {
                        positions[runCount++] = matchCount++;
                    } while (matchCount != runEnd);
                }
            }
            positions[runCount++] = begin;
            begin++;
            if (begin < end) {
                do {
                    if (object.ReferenceEquals(values[begin], match)) {
                        positions[runCount++] = begin;
                    }
                    begin++;
                } while (begin != end);
            }
            // The position array is trimmed to the entries actually written.
            if (runCount < positions.Length) {
                int[] shortened = new int[runCount];
                System.Array.Copy(positions, 0, shortened, 0, runCount);
                positions = shortened;
            }
            return new SortedIndexNode(kind, order, fill, match, positions, offset, length, vertical, anchor, anchored, false);
        }
        // More than 4 matches per run on average keeps the run form; for example, 12 matches in 2
        // runs gives 12 > 8. The anchor is passed on only when anchored is set, and -1 otherwise.
        if (matchCount > runCount << 2) {
            if (runCount < starts.Length) {
                trimmed = new int[runCount];
                System.Array.Copy(starts, 0, trimmed, 0, runCount);
                starts = trimmed;
                trimmed = new int[runCount];
                System.Array.Copy(ends, 0, trimmed, 0, runCount);
                ends = trimmed;
            }
            return new IntRangeCursor(kind, order, fill, match, starts, ends, offset, length, vertical, anchored ? anchor : -1, false);
        }
        // The scan found no match at all.
        if (matchCount == 0) {
            if (vertical) {
                return new BroadcastArray(fill, kind, order, length, 1);
            }
            return new BroadcastArray(fill, kind, order, 1, length);
        }
        if (matchCount == 1) {
            if (vertical) {
                return new CellRange3(kind, order, match, fill, length, 1, starts[0] - offset, 0, anchor, 0, anchored, false, false);
            }
            return new CellRange3(kind, order, match, fill, 1, length, 0, starts[0] - offset, 0, anchor, false, anchored, false);
        }
        // Short runs are expanded into one sorted position per match.
        allPositions = new int[matchCount];
        matchCount = 0;
        for (run = 0; run < runCount; run++) {
            begin = starts[run];
            allPositions[matchCount++] = begin;
            begin++;
            end = ends[run];
            if (begin < end) {
                do {
                    allPositions[matchCount++] = begin++;
                } while (begin != end);
            }
        }
        return new SortedIndexNode(kind, order, fill, match, allPositions, offset, length, vertical, anchor, anchored, false);
    }

    /// <summary>
    /// Streams the cursor into writer, row by row. AllocateRows comes first, and BeginRow precedes
    /// each row's values. Column gaps inside a started row go through FillRow, and whole skipped
    /// rows go through FillRange. The writer's GetValues result is returned.
    /// </summary>
    public static object WriteValues(Cursor2 cursor, ArrayWriterBase writer) {
        cursor.Reset();
        int rowIndex, columnIndex, index;
        if (cursor.IsColumnVector()) {
            index = 0;
            writer.AllocateRows(1);
            // A cursor with no stored elements: ClearFlag covers all columns, and no row is begun.
            if (!cursor.MoveNext()) {
                writer.ClearFlag(0, cursor.Columns());
                return writer.GetValues();
            }
            writer.BeginRow(0, cursor.Columns());
            do {
                // Columns skipped before this element are filled first.
                if (index < cursor.CurrentColumn()) {
                    writer.FillRow(index, cursor.CurrentColumn());
                    index = cursor.CurrentColumn();
                }
                writer.SetValueFromExpression(index, cursor.CurrentElement());
                index++;
            } while (cursor.MoveNext());
            if (index < cursor.Columns()) {
                writer.FillRow(index, cursor.Columns());
            }
            return writer.GetValues();
        }
        writer.AllocateRows(cursor.Rows());
        int row;
        if (cursor.IsRowVector()) {
            row = 0;
            while (cursor.MoveNext()) {
                // Each stored element of a single-column cursor starts its own row of width 1, and
                // rows skipped in between are filled as a range.
                if (row < cursor.CurrentRow()) {
                    writer.FillRange(row, cursor.CurrentRow(), 1);
                    row = cursor.CurrentRow();
                }
                writer.BeginRow(row, 1);
                writer.SetValueFromExpression(0, cursor.CurrentElement());
                row++;
            }
            if (row < cursor.Rows()) {
                writer.FillRange(row, cursor.Rows(), 1);
            }
            return writer.GetValues();
        }
        rowIndex = 0;
        int width = cursor.Columns();
        columnIndex = 0;
        while (cursor.MoveNext()) {
            // The element is on a later row. A partly written row is finished first, then any
            // whole rows between are filled as a range.
            if (rowIndex < cursor.CurrentRow()) {
                if (columnIndex > 0) {
                    writer.FillRow(columnIndex, width);
                    columnIndex = 0;
                    rowIndex++;
                    if (rowIndex < cursor.CurrentRow()) {
                        writer.FillRange(rowIndex, cursor.CurrentRow(), width);
                        rowIndex = cursor.CurrentRow();
                    }
                } else {
                    writer.FillRange(rowIndex, cursor.CurrentRow(), width);
                    rowIndex = cursor.CurrentRow();
                }
            }
            // A columnIndex of 0 means no row is open, so the element's row is begun before
            // anything is written.
            if (columnIndex == 0) {
                writer.BeginRow(cursor.CurrentRow(), width);
            }
            if (columnIndex < cursor.CurrentColumn()) {
                writer.FillRow(columnIndex, cursor.CurrentColumn());
                columnIndex = cursor.CurrentColumn();
            }
            writer.SetValueFromExpression(columnIndex, cursor.CurrentElement());
            columnIndex++;
            // Row complete; when it was the last row, the values are returned without reading the
            // rest of the cursor.
            if (columnIndex == width) {
                rowIndex++;
                if (rowIndex == cursor.Rows()) {
                    return writer.GetValues();
                }
                columnIndex = 0;
            }
        }
        // Finishes a partly written last row, then fills any rows the cursor never reached.
        if (columnIndex > 0) {
            writer.FillRow(columnIndex, width);
            rowIndex++;
        }
        if (rowIndex < cursor.Rows()) {
            writer.FillRange(rowIndex, cursor.Rows(), width);
        }
        return writer.GetValues();
    }
}
