/*
 * Holds a range-like record's position, formula, row and column spans and a word of bit flags;
 * BuildNode always reports RangeKind.alrc. Nine getter and setter pairs read and write the single
 * bits 1 through 256 of Flags through the shared HasFlag and SetFlag helpers, so each pair touches
 * only its own bit.
 */
using System;
using System.Collections.Generic;
using Aspose.Cells;

internal sealed class CellStyle : CodeConverter
{
    internal int Index;

    internal string Formula;

    internal int Column;

    internal int RowSpan;

    internal int ColumnSpan;

    internal int Flags;

    internal List<FlaggedValue> Values;

    /// <summary>
    /// The shape type and id are stored in the inherited fields boil and boim.
    /// </summary>
    internal CellStyle(ShapeType shapeType, int id)
    {
        this.boim = id;
        this.boil = shapeType;
    }

    internal override RangeKind BuildNode()
    {
        return RangeKind.alrc;
    }

    /// <summary>
    /// Copies the six scalar fields from source; the Values list keeps whatever it held before.
    /// </summary>
    internal void CopyFrom(CellStyle source, CopyOptions options)
    {
        this.Index = source.Index;
        this.Formula = source.Formula;
        this.Column = source.Column;
        this.RowSpan = source.RowSpan;
        this.ColumnSpan = source.ColumnSpan;
        this.Flags = source.Flags;
    }

    /// <summary>
    /// Sets or clears every bit of the mask in Flags. For example, Flags = 5 with SetFlag(4, false)
    /// gives 1, and SetFlag(2, true) then gives 3.
    /// </summary>
    private void SetFlag(int flag, bool value)
    {
        if (value)
        {
            this.Flags |= flag;
            return;
        }
        this.Flags &= ~flag;
    }

    /// <summary>
    /// True when any bit of the mask is set, so a mask with several bits reports true if only one
    /// of them is on.
    /// </summary>
    private bool HasFlag(int flag)
    {
        return (this.Flags & flag) != 0;
    }

    internal bool IsFlagOne()
    {
        return this.HasFlag(1);
    }

    internal void SetFlagOne(bool value)
    {
        this.SetFlag(1, value);
    }

    internal bool IsFlagTwo()
    {
        return this.HasFlag(2);
    }

    internal void SetFlagTwo(bool value)
    {
        this.SetFlag(2, value);
    }

    internal bool IsFlagFour()
    {
        return this.HasFlag(4);
    }

    internal void SetFlagFour(bool value)
    {
        this.SetFlag(4, value);
    }

    internal bool IsFlagEight()
    {
        return this.HasFlag(8);
    }

    internal void SetFlagEight(bool value)
    {
        this.SetFlag(8, value);
    }

    internal bool IsFlagSixteen()
    {
        return this.HasFlag(16);
    }

    internal void SetFlagSixteen(bool value)
    {
        this.SetFlag(16, value);
    }

    internal bool IsFlagThirtyTwo()
    {
        return this.HasFlag(32);
    }

    internal void SetFlagThirtyTwo(bool value)
    {
        this.SetFlag(32, value);
    }

    internal bool IsFlagSixtyFour()
    {
        return this.HasFlag(64);
    }

    internal void SetFlagSixtyFour(bool value)
    {
        this.SetFlag(64, value);
    }

    internal bool IsFlagOneTwentyEight()
    {
        return this.HasFlag(128);
    }

    internal void SetFlagOneTwentyEight(bool value)
    {
        this.SetFlag(128, value);
    }

    internal bool IsFlagTwoFiftySix()
    {
        return this.HasFlag(256);
    }

    internal void SetFlagTwoFiftySix(bool value)
    {
        this.SetFlag(256, value);
    }
}
