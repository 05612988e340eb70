/// <summary>
/// Presents a row-filtered view of another cursor, where row i of the view is row Positions[i] of
/// the wrapped cursor, so counts, elements and row lookups are translated through that array. The
/// occupied bounds are worked out lazily: the bound getters call the subclass's Resolve while bit
/// 128 of layoutFlags is clear. SelectPositions or Invalidate set that bit once the bounds are
/// known or found empty. InitializeBounds and ShouldStop exit early by comparing the positions with
/// the wrapped cursor's occupied rows, and they invalidate the view when no position can fall
/// inside.
/// </summary>
internal abstract class RangeCursor2 : ForwardingWrapper2
{
    /// <summary>
    /// Row numbers in the wrapped cursor. When the boolean passed to the bounds checks is false,
    /// the code looks only at the ends or stops at the first out-of-range entry, so the array is
    /// then expected in ascending order.
    /// </summary>
    protected readonly int[] Positions;

    /// <summary>
    /// Index into Positions of the current row; it is -1 before the first move and after Reset.
    /// </summary>
    protected int Current = -1;

    /// <summary>
    /// SelectPositions sets these to the first and last Positions index that matched an occupied
    /// row. ShouldStop stores wrapped row numbers here instead and uses MaxIndex &gt; -1 to skip a
    /// repeated check.
    /// </summary>
    protected int MinIndex;

    protected int MaxIndex = -1;

    /// <summary>
    /// The smallest first column and the largest last column over the matched rows.
    /// </summary>
    protected int ResultStart;

    protected int ResultEnd;

    /// <summary>
    /// Last wrapped row and column still worth scanning; SelectPositions lowers them as it finds
    /// where the wrapped data ends.
    /// </summary>
    protected int Limit;

    protected int LimitInner;

    internal RangeCursor2(ValueKind6 c, ValueKind4 e, Cursor2 g, int[] i, bool o)
        : base(g, c, e)
    {
        Positions = i;
        InitializeBounds(o);
    }

    protected RangeCursor2(RangeCursor2 c, int e, Cursor2 g)
        : base(g, e)
    {
        Positions = c.Positions;
        // With bit 128 set, the source's bounds were already resolved and are copied. Otherwise
        // they are recomputed, passing true only when the source is a SequenceCursor.
        if ((e & 128) != 0)
        {
            MinIndex = c.MinIndex;
            MaxIndex = c.MaxIndex;
            ResultStart = c.ResultStart;
            ResultEnd = c.ResultEnd;
            Limit = c.Limit;
            LimitInner = c.LimitInner;
        }
        else
        {
            InitializeBounds(c is SequenceCursor);
        }
    }

    protected abstract void Resolve();

    /// <summary>
    /// With a current element, uses the wrapped cursor's last row and column as the limit and
    /// invalidates the view when no position can hit the occupied rows. For example, with occupied
    /// rows 3 to 7 and Positions {1, 9}, c false compares only the ends (1 ≤ 7 and 9 ≥ 3), so the
    /// view survives. With c true every position is checked, none lies in 3..7, and the view is
    /// invalidated.
    /// </summary>
    private void InitializeBounds(bool c)
    {
        Cursor2 jfwVar = wrapped;
        if (jfwVar.HasCurrent())
        {
            Limit = jfwVar.LastRow();
            LimitInner = jfwVar.LastColumn();
            // A negative last row means nothing is occupied.
            if (Limit < 0)
            {
                this.Invalidate();
                return;
            }

            if (c)
            {
                int num = jfwVar.FirstRow();
                int num2 = Positions[0];
                if (num2 < num || num2 > Limit)
                {
                    bool flag = true;
                    if (Positions.Length > 1)
                    {
                        for (int i = 1; i < Positions.Length; i++)
                        {
                            num2 = Positions[i];
                            if (num2 >= num && num2 <= Limit)
                            {
                                flag = false;
                                break;
                            }
                        }
                    }

                    if (flag)
                    {
                        this.Invalidate();
                        return;
                    }
                }
            }
            else if (Positions[0] > Limit || Positions[Positions.Length - 1] < jfwVar.FirstRow())
            {
                this.Invalidate();
                return;
            }
        }
        else
        {
            // Without a current element the limit is the full extent of the wrapped cursor.
            Limit = jfwVar.Rows() - 1;
            LimitInner = jfwVar.Columns() - 1;
        }
    }

    /// <summary>
    /// Returns true when the bounds are already settled or have just been found empty, and false
    /// when scanning should go on. The check runs once, comparing the wrapped cursor's last and
    /// first occupied rows with the first and last positions. For example, last row 2 with
    /// Positions {5, 1} returns false when c is true because 1 ≤ 2, but with c false the view is
    /// invalidated.
    /// </summary>
    protected bool ShouldStop(bool c)
    {
        if ((layoutFlags & 128) != 0)
        {
            return true;
        }

        if (MaxIndex > -1 || !wrapped.HasCurrent())
        {
            return false;
        }

        MaxIndex = wrapped.LastRow();
        if (MaxIndex < 0)
        {
            Invalidate();
            return true;
        }

        // When the last occupied row equals the first position, at least that row can match, so no
        // further test is needed.
        if (MaxIndex == Positions[0])
        {
            return false;
        }

        if (MaxIndex < Positions[0])
        {
            if (c)
            {
                for (int i = 1; i < Positions.Length; i++)
                {
                    if (Positions[i] <= MaxIndex)
                    {
                        return false;
                    }
                }
            }

            Invalidate();
            return true;
        }

        MinIndex = wrapped.FirstRow();
        if (MinIndex > Positions[Positions.Length - 1])
        {
            if (c)
            {
                for (int num = Positions.Length - 2; num > -1; num--)
                {
                    if (Positions[num] >= MinIndex)
                    {
                        return false;
                    }
                }
            }

            Invalidate();
            return true;
        }

        return false;
    }

    /// <summary>
    /// Walks the positions in order to find, for each position row that has data, its first and
    /// last occupied column. It scans the wrapped cursor, or that cursor's Transpose result when
    /// one exists and the view has already started. For example, matched rows starting at columns 1
    /// and 0 give ResultStart 0.
    /// </summary>
    protected void SelectPositions(bool c)
    {
        Cursor2 jfwVar;
        int num2;
        int num3;
        // When a started, non-reversed cursor has no transposed form, its current row and column
        // are saved so they can be restored after the scan.
        if (Current < 0 || ((ArgumentBase)wrapped).IsReversed())
        {
            jfwVar = wrapped;
            num2 = -1;
            num3 = -1;
        }
        else
        {
            jfwVar = wrapped.Transpose();
            if (jfwVar == null)
            {
                jfwVar = wrapped;
                num2 = jfwVar.CurrentRow();
                num3 = jfwVar.CurrentColumn();
                if (num2 < 0 || num3 < 0 || num2 >= jfwVar.Rows() || num3 >= jfwVar.Columns())
                {
                    num2 = -1;
                    num3 = -1;
                }
            }
            else
            {
                num2 = -1;
                num3 = -1;
            }
        }

        // Last possible column; once the widest row reaches it, later rows need no column scan.
        int num5 = (jfwVar.HasCurrent() ? jfwVar.LastColumn() : (jfwVar.Columns() - 1));
        int num7;
        int num = -1;
        int num4 = -1;
        for (num7 = 0; num7 < Positions.Length; num7++)
        {
            int num8 = Positions[num7];
            // Past the limit, c false stops the loop, while c true moves on to the next position.
            if (num8 > Limit)
            {
                if (!c)
                {
                    break;
                }
            }
            else
            {
                // When HasElement fails for column 0 of this row, position row 0 invalidates the
                // view; any other row lowers the limit to the row before.
                if (!jfwVar.HasElement(num8, 0))
                {
                    if (num8 == 0)
                    {
                        this.Invalidate();
                        return;
                    }

                    Limit = num8 - 1;
                    LimitInner = (jfwVar.HasCurrent() ? jfwVar.LastColumn() : (jfwVar.Columns() - 1));
                    if (!c)
                    {
                        break;
                    }
                }

                // The row counts as matched only if the cursor now sits on it. MaxIndex, and
                // MinIndex on the first hit, record Positions indices rather than row numbers.
                if (jfwVar.CurrentRow() == num8)
                {
                    MaxIndex = num7;
                    int num9 = jfwVar.CurrentColumn();
                    if (num < 0)
                    {
                        MinIndex = num7;
                        num = num9;
                        num4 = num9;
                    }
                    else if (num9 < num)
                    {
                        num = num9;
                    }

                    if (num4 == num5)
                    {
                        continue;
                    }

                    // Starting at or near the widest column so far, the cursor runs to the end of
                    // this row. If MoveNext runs out without leaving the row, the wrapped data
                    // ends here and this cell becomes the new limit.
                    if (num9 >= num4 - 1)
                    {
                        bool leftRow = false;
                        while (jfwVar.MoveNext())
                        {
                            if (jfwVar.CurrentRow() != num8)
                            {
                                leftRow = true;
                                break;
                            }

                            num9 = jfwVar.CurrentColumn();
                        }

                        if (!leftRow && Limit >= num8)
                        {
                            Limit = num8;
                            LimitInner = num9;
                        }

                        if (num9 > num4)
                        {
                            num4 = num9;
                        }
                    }
                    else
                    {
                        // Otherwise only the part beyond the widest column matters. It is skipped
                        // when that column is already the last one or the limit does not reach
                        // past it; otherwise HasElement probes the next column.
                        if (num4 >= num5 || ((Limit <= num8) && (Limit != num8 || LimitInner <= num4)))
                        {
                            continue;
                        }

                        if (jfwVar.HasElement(num8, num4 + 1))
                        {
                            if (jfwVar.CurrentRow() == num8)
                            {
                                num9 = jfwVar.CurrentColumn();
                                bool leftRow = false;
                                while (jfwVar.MoveNext())
                                {
                                    if (jfwVar.CurrentRow() != num8)
                                    {
                                        leftRow = true;
                                        break;
                                    }

                                    num9 = jfwVar.CurrentColumn();
                                }

                                if (!leftRow && Limit >= num8)
                                {
                                    Limit = num8;
                                    LimitInner = num9;
                                }

                                num4 = num9;
                            }
                        }
                        else if (Limit >= num8)
                        {
                            Limit = num8;
                            LimitInner = num4;
                        }
                    }
                }
            }
        }

        // No matched row leaves the view empty; otherwise bit 128 marks the bounds as resolved.
        if (num < 0)
        {
            this.Invalidate();
        }
        else
        {
            layoutFlags |= 128;
            ResultStart = num;
            ResultEnd = num4;
        }

        // Puts the saved cursor back at its former cell, or calls IsReversed(true) on a transposed
        // cursor used for the scan.
        if (num2 > -1)
        {
            jfwVar.HasElement(num2, num3);
        }
        else if (((object)jfwVar != wrapped))
        {
            ((ArgumentBase)jfwVar).IsReversed(true);
        }
    }

    public override int CurrentRow()
    {
        return Current;
    }

    /// <summary>
    /// Row-major over the wrapped width: Current 2, 4 columns and column 1 give 9.
    /// </summary>
    public override int LinearIndex()
    {
        return Current * wrapped.Columns() + wrapped.CurrentColumn();
    }

    public override int Rows()
    {
        return Positions.Length;
    }

    public override int Count()
    {
        return Positions.Length * wrapped.Columns();
    }

    public override bool IsScalar()
    {
        return Positions.Length == 1 && wrapped.IsRowVector();
    }

    public override bool IsColumnVector()
    {
        return Positions.Length == 1;
    }

    public override FormulaValue2 GetElement(int c, int e)
    {
        return wrapped.GetElement(Positions[c], e);
    }

    public override void Reset()
    {
        Current = -1;
    }

    /// <summary>
    /// Splits a row-major index into view row and column; with 4 columns, 9 becomes row 2, column
    /// 1.
    /// </summary>
    public override bool HasIndex(int c)
    {
        int num = wrapped.Columns();
        return this.HasElement(c / num, c % num);
    }

    public override Cursor2 Row(int c)
    {
        return wrapped.Row(Positions[c]);
    }

    public override Cursor2 RowRangeWith(int c, int e, int g, ValueKind6 i, ValueKind4 o)
    {
        return wrapped.RowRangeWith(Positions[c], e, g, i, o);
    }

    /// <summary>
    /// Bound getters run Resolve while bit 128 is clear; after Invalidate they return -1 without
    /// resolving again.
    /// </summary>
    public override int LastRow()
    {
        if ((layoutFlags & 128) == 0)
        {
            this.Resolve();
        }

        return MaxIndex;
    }

    public override int LastColumn()
    {
        if ((layoutFlags & 128) == 0)
        {
            this.Resolve();
        }

        return ResultEnd;
    }

    public override int FirstRow()
    {
        if ((layoutFlags & 128) == 0)
        {
            this.Resolve();
        }

        return MinIndex;
    }

    public override int FirstColumn()
    {
        if ((layoutFlags & 128) == 0)
        {
            this.Resolve();
        }

        return ResultStart;
    }

    public override int FirstIndex()
    {
        if ((layoutFlags & 128) == 0)
        {
            this.Resolve();
        }

        // Row-major index of the first occupied cell, built from the first matched position index
        // and the first column.
        return MinIndex * wrapped.Columns() + ResultStart;
    }

    public override int LastIndex()
    {
        if ((layoutFlags & 128) == 0)
        {
            this.Resolve();
        }

        return MaxIndex * wrapped.Columns() + ResultEnd;
    }

    /// <summary>
    /// Marks the bounds as settled and empty, so every bound getter reports -1.
    /// </summary>
    protected void Invalidate()
    {
        layoutFlags |= 128;
        MinIndex = (MaxIndex = (ResultStart = (ResultEnd = -1)));
    }
}
