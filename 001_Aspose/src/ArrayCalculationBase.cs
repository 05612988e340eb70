/*
 * Builds the result array of applying an expression to each element of an evaluated array. Create
 * evaluates the array and feeds the seed and the first element through a cursor-set target. For a
 * scalar source, or when results compare IsNullCompatible, it returns a ready-made array.
 * Otherwise it stores the leading results in a cells buffer sized by a block size and returns
 * SingleArrayCalc (block size 1) or BlockArrayCalc. Copies made through the second constructors
 * share cells and state with the original.
 */
using System;

internal abstract class ArrayCalculationBase : ForwardingWrapper2
{
    protected readonly EvalContext3 dataFlow;
    protected readonly ICursorSet calcTarget;
    protected readonly FormulaValue2[] cells;
    protected readonly bool isSingle;
    protected readonly ArrayCalculationBase.ArrayCalcInfo state;

    internal ArrayCalculationBase(Cursor2 source, EvalContext3 context, ICursorSet target, bool single, FormulaValue2[] values, ArrayCalculationBase.ArrayCalcInfo info) : base(source)
    {
        dataFlow = context;
        calcTarget = target;
        isSingle = single;
        cells = values;
        state = info;
    }

    internal ArrayCalculationBase(Cursor2 source, ArrayCalculationBase other) : base(source)
    {
        dataFlow = other.dataFlow;
        // The target is re-bound through FormulaCopy.WithLocation instead of reused, and the cast
        // requires it to be a FormulaCopy; cells and state stay the same instances as in other.
        calcTarget = (ICursorSet)((FormulaCopy)other.calcTarget).WithLocation(other.dataFlow);
        isSingle = other.isSingle;
        cells = other.cells;
        state = other.state;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override FormulaValue2 ZeroElement()
    {
        return NullTypeMarker.NullRef;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override FormulaValue2 OneElement()
    {
        return NullTypeMarker.NullRef;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override int FirstRow()
    {
        return 0;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override int FirstColumn()
    {
        return 0;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override int FirstIndex()
    {
        return 0;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override int LastRow()
    {
        // The last bounds come from the wrapped source: 3 rows gives 2, and an empty source gives
        // -1.
        return wrapped.Rows() - 1;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override int LastColumn()
    {
        return wrapped.Columns() - 1;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override int LastIndex()
    {
        return wrapped.Count() - 1;
    }

    internal static Cursor2 Create(EvalContext3 context, FormulaValue2 seed, FormulaValue2 arrayValue, FormulaValue2 expression, NameRecord2 startName, NameRecord2 endName)
    {
        Cursor2 source = arrayValue.Evaluate(context, ArrayFormulaHelpers.GetOptions(ValueKind6.Array));
        if (source.IsScalar())
        {
            // Scalar source: without a seed the lone element is wrapped as is; with one, seed and
            // element go through a DualSlotNode and its Current2 is wrapped.
            if (seed.IsNullTag())
            {
                return new ArrayReference(source.GetElement(0, 0), ValueKind6.Array, ValueKind4.Function, false);
            }

            DualSlotNode node = new DualSlotNode(context, expression, startName, endName);
            node.Contains(seed);
            node.Remove(source.GetElement(0, 0));
            return new ArrayReference(node.Current2(), ValueKind6.Array, ValueKind4.Function, false);
        }

        FormulaValue2 first;
        ICursorSet target;
        int blockSize;
        ArrayCalculationBase.ArrayCalcInfo info;
        FormulaValue2 second;
        FormulaValue2[] values;

        ArrayCalculationBase.ArrayCalcContext calcContext = new ArrayCalculationBase.ArrayCalcContext();
        int divisor;
        Cursor cursor;

        // DualSlotNode is used when Cursor.Intersects reports overlap among the names, array and
        // expression, otherwise BranchMatcher.
        if (Cursor.Intersects(context, startName, endName, arrayValue, expression))
        {
            cursor = new DualSlotNode(context, expression, startName, endName);
        }
        else
        {
            cursor = new BranchMatcher(context, expression, startName, endName);
        }

        calcContext.Accept(cursor.updater);
        target = (ICursorSet)cursor;
        source.Reset();
        first = null;
        second = null;

        FormulaValue2 third = null;
        info = new ArrayCalculationBase.ArrayCalcInfo();

        if (source.MoveNext())
        {
            // The first element counts only at row 0, column 0; otherwise the source's ZeroElement
            // stands in for it.
            if (source.CurrentRow() == 0 && source.CurrentColumn() == 0)
            {
                first = source.CurrentElement();
            }
            else
            {
                first = source.ZeroElement();
            }

            if (!seed.IsNullTag())
            {
                target.Contains(seed);
                target.Remove(first);
                first = ((IRowCursor)target).Current2().Evaluate(context);
            }

            info.count = 1;
        }
        else
        {
            // No element was found: isReversed is set and first is the source's ZeroElement.
            info.isReversed = true;
            first = source.ZeroElement();
            if (seed.IsNullTag())
            {
                // Non-volatile and unseeded: first is fed through the target to get second, and
                // second to get third. If second IsNullCompatible with first, one BroadcastArray
                // of first is returned. If third IsNullCompatible with second, a CellRange3 of
                // first and second is returned. Otherwise three results are kept.
                if (calcContext.IsVolatile())
                {
                    info.count = 1;
                }
                else
                {
                    target.Contains(first);
                    target.Remove(first);
                    second = ((IRowCursor)target).Current2().Evaluate(context);
                    if (second.IsNullCompatible(first))
                    {
                        return new BroadcastArray(first, ValueKind6.Array, ValueKind4.Function, source.Rows(), source.Columns());
                    }

                    target.Contains(second);
                    third = ((IRowCursor)target).Current2().Evaluate(context);
                    if (third.IsNullCompatible(second))
                    {
                        return new CellRange3(ValueKind6.Array, ValueKind4.Function, first, second, source.Rows(), source.Columns(), 0, 0);
                    }

                    info.count = 3;
                }
            }
            else
            {
                target.Contains(seed);
                target.Remove(source.ZeroElement());
                first = ((IRowCursor)target).Current2().Evaluate(context);
                // A non-volatile seeded result that IsNullCompatible with the seed fills every
                // cell through a BroadcastArray.
                if (!calcContext.IsVolatile() && first.IsNullCompatible(seed))
                {
                    return new BroadcastArray(first, ValueKind6.Array, ValueKind4.Function, source.Rows(), source.Columns());
                }

                info.count = 1;
            }
        }

        // One slot per element is used when the source is a vector or rows * columns fits in an
        // int; the division form checks that without overflow.
        if (source.IsColumnVector() || source.IsRowVector() || int.MaxValue / source.Columns() >= source.Rows())
        {
            blockSize = 1;
            values = new FormulaValue2[source.Count()];
        }
        else
        {
            // Otherwise blockSize is the column count if that is at most 4. Else it grows from 4
            // until rows * columns / blockSize fits, then becomes the first value from blockSize
            // through blockSize + 7 that divides the column count, if any. Example: with 1,000,000
            // rows by 5,000 columns, 4 already fits and 5000 % 4 == 0, so blockSize is 4 and cells
            // gets (5,000,000,000 + 3) / 4 + 3 = 1,250,000,003 slots.
            if (source.Columns() <= 4)
            {
                blockSize = source.Columns();
            }
            else
            {
                blockSize = 4;
                for (double ratio = 2.147483647E9 / source.Columns(); (int)(ratio * blockSize) < source.Rows(); ++blockSize)
                {
                }

                for (divisor = blockSize; divisor < blockSize + 8; ++divisor)
                {
                    if (source.Columns() % divisor == 0)
                    {
                        blockSize = divisor;
                        break;
                    }
                }
            }

            // The array holds one slot per block, rounded up, plus blockSize - 1 slack. The product
            // and division are done in long arithmetic.
            values = new FormulaValue2[(int)(((long)source.Rows() * source.Columns() + blockSize - 1) / (long)blockSize) + blockSize - 1];
        }

        values[0] = first;
        if (info.count > 2)
        {
            values[1] = second;
            values[2] = third;
        }
        else
        {
            if (info.count > 1)
            {
                values[1] = second;
            }
        }

        // The isSingle field receives calcContext.IsVolatile(); blockSize alone picks the
        // subclass.
        if (blockSize == 1)
        {
            return new ArrayCalculationBase.SingleArrayCalc(source, context, target, calcContext.IsVolatile(), values, info);
        }

        return new ArrayCalculationBase.BlockArrayCalc(source, context, target, calcContext.IsVolatile(), values, info, blockSize);
    }

    /// <summary>
    /// Shared by a calculation and its copies: how many leading results cells holds, whether
    /// MoveNext found no element, and lastIndex starting at -1.
    /// </summary>
    internal sealed class ArrayCalcInfo
    {
        internal FormulaValue2 value;
        internal int count;
        internal bool isReversed;
        internal long lastIndex = -1L;
    }

    private sealed class ArrayCalcContext : AbstractTokenHandler
    {
        private bool flag;

        internal ArrayCalcContext()
        {
        }
    }

    /// <summary>
    /// Block variant: cells keeps one value per blockSize elements, and pending holds up to
    /// blockSize - 1 values after the last kept one.
    /// </summary>
    internal sealed class BlockArrayCalc : ArrayCalculationBase
    {
        private readonly int blockSize;
        private readonly FormulaValue2[] pending;
        private int blockCount;
        private int pendingCount;
        private int row;
        private int column;

        internal BlockArrayCalc(Cursor2 source, EvalContext3 context, ICursorSet target, bool single, FormulaValue2[] values, ArrayCalculationBase.ArrayCalcInfo info, int size) : base(source, context, target, single, values, info)
        {
            blockSize = size;
            pending = new FormulaValue2[size - 1];
            // Regroups the per-element leading results: those at multiples of blockSize stay in
            // cells, compacted to the front, and later ones move to pending. Example: count 6 with
            // blockSize 4 gives y = 1, so values[5] goes to pending, blockCount is 1, state.count
            // is 2 and cells[1] = cells[4].
            if (info.count > 1)
            {
                if (state.count > blockSize)
                {
                    int y = (state.count - 1) % blockSize;
                    if (y > 0)
                    {
                        System.Array.Copy(values, info.count - y, pending, 0, y);
                        pendingCount = y;
                        y = (state.count - 1) / blockSize;
                        blockCount = y;
                    }
                    else
                    {
                        pendingCount = blockSize - 1;
                        System.Array.Copy(values, info.count - blockSize, pending, 0, pendingCount);
                        y = (state.count - 1) / blockSize;
                        blockCount = y - 1;
                    }

                    state.count = y + 1;
                    for (; y > 0; --y)
                    {
                        cells[y] = cells[y * blockSize];
                    }
                }
                else
                {
                    // All results fit in the first block: values 1 to count - 1 become pending and
                    // only values[0] stays counted.
                    pendingCount = state.count - 1;
                    state.count = 1;
                    System.Array.Copy(values, 1, pending, 0, pendingCount);
                }
            }

            row = 0;
            column = -1;
        }

        internal BlockArrayCalc(Cursor2 source, ArrayCalculationBase.BlockArrayCalc other) : base(source, (ArrayCalculationBase)other)
        {
            blockSize = other.blockSize;
            // A copy starts with an empty pending buffer, zero pendingCount and blockCount, and
            // the same row and column.
            pending = new FormulaValue2[blockSize - 1];
            row = other.row;
            column = other.column;
        }
    }

    /// <summary>
    /// Per-element variant; position starts at -1, before the first element, and copies carry it
    /// over.
    /// </summary>
    private sealed class SingleArrayCalc : ArrayCalculationBase
    {
        private int position = -1;

        internal SingleArrayCalc(Cursor2 source, EvalContext3 context, ICursorSet target, bool single, FormulaValue2[] values, ArrayCalculationBase.ArrayCalcInfo info) : base(source, context, target, single, values, info)
        {
        }

        internal SingleArrayCalc(Cursor2 source, ArrayCalculationBase.SingleArrayCalc other) : base(source, (ArrayCalculationBase)other)
        {
            position = other.position;
        }
    }
}
