/*
 * Carries one cache field item's strings, index and rule arrays, plus a bit field whose low three
 * bits are locked (1), hidden (2) and shaded (4). IsModified tells whether anything differs from a
 * fresh item's defaults.
 */
using System;
using Aspose.Cells;

internal sealed class CacheFieldDataItem
{
    internal string Name;
    internal string Source;
    internal string Prefix;
    internal string Suffix;
    internal string Comment;
    internal int Index;
    internal bool IsDefault;
    internal int Flags;
    internal string Pattern;
    internal string Tag;
    internal PivotItemRecord2[] Rules;
    internal PivotCellRecord[][] CellRecords;

    internal CacheFieldDataItem()
    {
        // The default 5 sets the locked and shaded bits and leaves hidden clear.
        this.Flags = 5;
    }

    internal bool IsModified()
    {
        // True when the low four flag bits differ from the default 5 or when any of Pattern, Tag
        // or Rules is set; for example, SetHidden(true) makes Flags 7, so the item counts as
        // modified.
        return (this.Flags & 0xF) != 5 || this.Pattern != null || this.Tag != null || this.Rules != null;
    }

    internal bool IsLocked()
    {
        return (this.Flags & 1) != 0;
    }

    internal void SetLocked(bool value)
    {
        if (value)
        {
            this.Flags |= 1;
        }
        else
        {
            // -2 has every bit set except bit 1, so only the locked bit is cleared; the other
            // setters use -3 and -5 the same way.
            this.Flags &= -2;
        }
    }

    internal bool IsHidden()
    {
        return (this.Flags & 2) != 0;
    }

    internal void SetHidden(bool value)
    {
        if (value)
        {
            this.Flags |= 2;
        }
        else
        {
            this.Flags &= -3;
        }
    }

    internal bool IsShaded()
    {
        return (this.Flags & 4) != 0;
    }

    internal void SetShaded(bool value)
    {
        if (value)
        {
            this.Flags |= 4;
        }
        else
        {
            this.Flags &= -5;
        }
    }

    /// <summary>
    /// Copies field by field, and options is not used. Rules and CellRecords are array references,
    /// so both items then share the same arrays.
    /// </summary>
    internal void CopyFrom(CacheFieldDataItem source, CopyOptions options)
    {
        this.Name = source.Name;
        this.Source = source.Source;
        this.Prefix = source.Prefix;
        this.Suffix = source.Suffix;
        this.Comment = source.Comment;
        this.Index = source.Index;
        this.IsDefault = source.IsDefault;
        this.Flags = source.Flags;
        this.Pattern = source.Pattern;
        this.Tag = source.Tag;
        this.Rules = source.Rules;
        this.CellRecords = source.CellRecords;
    }
}
