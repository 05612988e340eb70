/*
 * Holds one row's record: row index, a Flags byte, an ExtraFlags byte, an outline level and a
 * height. Flags packs a 0–15 index in its low four bits plus four boolean bits (16 custom height,
 * 32 hidden, 64 set when not visible, 128 collapsed); ExtraFlags uses bits 16 and 32. Initialize
 * resets a record to the sheet defaults, and MatchesSheet reports whether a record still equals
 * them. CopyFields copies selected fields by bit mask. Static twins of the bit accessors work on a
 * raw byte, and two helpers classify border types by weight.
 */
using System;

internal sealed class BorderStyles
{
    internal int RowIndex;
    internal byte Flags;
    internal byte ExtraFlags;
    internal int OutlineLevel;
    internal short Height;

    /// <summary>
    /// Only OutlineLevel gets a nonzero start; 15 is also the largest value MatchesSheet accepts.
    /// </summary>
    internal BorderStyles()
    {
        OutlineLevel = 15;
    }

    internal BorderStyles(BorderStyles source)
    {
        CopyFrom(source);
    }

    /// <summary>
    /// Flags and ExtraFlags are zeroed before SetVisible runs, so Flags ends as 0 when the default
    /// row height matches and as 64 when it does not. Height takes cells.cbnc() narrowed to short.
    /// </summary>
    internal void Initialize(int rowIndex, Aspose.Cells.Cells cells)
    {
        RowIndex = rowIndex;
        Flags = 0;
        ExtraFlags = 0;
        OutlineLevel = 15;
        Height = (short)cells.cbnc();
        SetVisible(cells.IsDefaultRowHeightMatched);
    }

    /// <summary>
    /// Rebuilds the Flags byte a default row would have and compares against it. Any extra bit,
    /// such as custom height, collapsed or a nonzero index nibble, or any nonzero ExtraFlags, makes
    /// the row non-default. Example: a sheet whose default row is hidden and whose height is not
    /// matched expects Flags 64 | 32 = 96.
    /// </summary>
    internal bool MatchesSheet(Aspose.Cells.Cells cells)
    {
        if (OutlineLevel > 15) { return false; }
        byte flags = 0;
        flags = WithVisible(flags, cells.IsDefaultRowHeightMatched);
        if (cells.IsDefaultRowHidden) { flags = WithHidden(flags, true); }
        if (Flags != flags) { return false; }
        if (ExtraFlags != 0) { return false; }
        if (Height != cells.cbnc()) { return false; }
        if (GetHidden() != cells.IsDefaultRowHidden) { return false; }
        return true;
    }

    internal void CopyFrom(BorderStyles source)
    {
        RowIndex = source.RowIndex;
        Flags = source.Flags;
        ExtraFlags = source.ExtraFlags;
        OutlineLevel = source.OutlineLevel;
        Height = source.Height;
    }

    /// <summary>
    /// Mask bits select fields: 1 RowIndex, 2 Flags, 4 ExtraFlags, 8 Height, 16 OutlineLevel. The
    /// named cases cover single fields, all fields (31) and all but RowIndex (30); any other mask
    /// falls to the bit tests, so mask 10 copies Flags and Height.
    /// </summary>
    internal void CopyFields(BorderStyles source, int mask)
    {
        switch (mask)
        {
            case 31:
                CopyFrom(source);
                break;
            case 30:
                Flags = source.Flags;
                ExtraFlags = source.ExtraFlags;
                OutlineLevel = source.OutlineLevel;
                Height = source.Height;
                break;
            case 16:
                OutlineLevel = source.OutlineLevel;
                break;
            case 2:
                Flags = source.Flags;
                break;
            case 4:
                ExtraFlags = source.ExtraFlags;
                break;
            case 1:
                RowIndex = source.RowIndex;
                break;
            case 8:
                Height = source.Height;
                break;
            default:
                if ((mask & 1) != 0) { RowIndex = source.RowIndex; }
                if ((mask & 2) != 0) { Flags = source.Flags; }
                if ((mask & 4) != 0) { ExtraFlags = source.ExtraFlags; }
                if ((mask & 16) != 0) { OutlineLevel = source.OutlineLevel; }
                if ((mask & 8) != 0) { Height = source.Height; }
                break;
        }
    }

    internal bool GetCustomHeight()
    {
        return (Flags & 16) != 0;
    }

    internal void SetCustomHeight(bool value)
    {
        // Each clearing mask is 255 minus the bit, here 239 = 255 − 16, so the other seven bits
        // stay as they were.
        if (value) { Flags = (byte)(Flags | 16); return; }
        Flags = (byte)(Flags & 239);
    }

    internal bool GetHidden()
    {
        return (Flags & 32) != 0;
    }

    internal void SetHidden(bool value)
    {
        if (value) { Flags = (byte)(Flags | 32); return; }
        Flags = (byte)(Flags & 223);
    }

    /// <summary>
    /// The bit is inverted: 64 set means not visible, so a zeroed Flags byte reads as visible.
    /// </summary>
    internal bool GetVisible()
    {
        return (Flags & 64) == 0;
    }

    internal void SetVisible(bool value)
    {
        // True clears bit 64 and false sets it, the reverse of the other setters.
        if (value) { Flags = (byte)(Flags & 191); return; }
        Flags = (byte)(Flags | 64);
    }

    internal bool GetCollapsed()
    {
        return (Flags & 128) != 0;
    }

    internal void SetCollapsed(bool value)
    {
        if (value) { Flags = (byte)(Flags | 128); return; }
        Flags = (byte)(Flags & 127);
    }

    internal byte GetXfIndex()
    {
        return (byte)(Flags & 15);
    }

    /// <summary>
    /// The low nibble is cleared first so the old index cannot mix with the new one. Only 0–15 fit;
    /// higher bits of a larger value are ORed into the flag bits, so 17 would also set bit 16.
    /// </summary>
    internal void SetXfIndex(byte value)
    {
        Flags = (byte)(Flags & 240);
        Flags = (byte)(Flags | value);
    }

    internal bool GetExtraFlag()
    {
        return (ExtraFlags & 16) != 0;
    }

    internal void SetExtraFlag(bool value)
    {
        if (value) { ExtraFlags = (byte)(ExtraFlags | 16); return; }
        ExtraFlags = (byte)(ExtraFlags & 239);
    }

    internal bool GetExtraFlagSecond()
    {
        return (ExtraFlags & 32) != 0;
    }

    internal void SetExtraFlagSecond(bool value)
    {
        if (value) { ExtraFlags = (byte)(ExtraFlags | 32); return; }
        ExtraFlags = (byte)(ExtraFlags & 223);
    }

    /// <summary>
    /// These static forms take and return a byte and never touch an instance, so callers can build
    /// or test a Flags value before storing it.
    /// </summary>
    internal static bool IsCustomHeightFlag(byte flags)
    {
        return (flags & 16) != 0;
    }

    internal static byte WithCustomHeight(byte flags, bool value)
    {
        if (value) { return (byte)(flags | 16); }
        return (byte)(flags & 239);
    }

    internal static bool IsHiddenFlag(byte flags)
    {
        return (flags & 32) != 0;
    }

    internal static byte WithHidden(byte flags, bool value)
    {
        if (value) { return (byte)(flags | 32); }
        return (byte)(flags & 223);
    }

    internal static bool IsVisibleFlag(byte flags)
    {
        return (flags & 64) == 0;
    }

    internal static byte WithVisible(byte flags, bool value)
    {
        if (value) { return (byte)(flags & 191); }
        return (byte)(flags | 64);
    }

    internal static bool IsCollapsedFlag(byte flags)
    {
        return (flags & 128) != 0;
    }

    internal static byte WithCollapsed(byte flags, bool value)
    {
        if (value) { return (byte)(flags | 128); }
        return (byte)(flags & 127);
    }

    internal static int GetXfIndexOf(byte flags)
    {
        return flags & 15;
    }

    /// <summary>
    /// Same nibble rule as SetXfIndex: xfIndex must stay within 0–15 to leave the flag bits
    /// unchanged.
    /// </summary>
    internal static byte WithXfIndex(byte flags, int xfIndex)
    {
        flags = (byte)(flags & 240);
        flags = (byte)(flags | xfIndex);
        return flags;
    }

    /// <summary>
    /// 207 is 255 − 48, so both bits 16 and 32 used by the ExtraFlag helpers are cleared at once
    /// and all others kept.
    /// </summary>
    internal static byte ClearExtraFlags(byte flags)
    {
        return (byte)(flags & 207);
    }

    internal static bool IsExtraFlag(byte flags)
    {
        return (flags & 16) != 0;
    }

    internal static byte WithExtraFlag(byte flags, bool value)
    {
        if (value) { return (byte)(flags | 16); }
        return (byte)(flags & 239);
    }

    internal static bool IsExtraFlagSecond(byte flags)
    {
        return (flags & 32) != 0;
    }

    internal static byte WithExtraFlagSecond(byte flags, bool value)
    {
        if (value) { return (byte)(flags | 32); }
        return (byte)(flags & 223);
    }

    internal static bool IsThickOrDoubleBorder(Aspose.Cells.CellBorderType borderType)
    {
        return borderType == Aspose.Cells.CellBorderType.Thick || borderType == Aspose.Cells.CellBorderType.Double;
    }

    /// <summary>
    /// Every border type accepted by IsThickOrDoubleBorder is also accepted here, alongside Medium,
    /// the medium dashed variants and SlantedDashDot.
    /// </summary>
    internal static bool IsMediumOrHeavierBorder(Aspose.Cells.CellBorderType borderType)
    {
        switch (borderType)
        {
            case Aspose.Cells.CellBorderType.Medium:
            case Aspose.Cells.CellBorderType.Thick:
            case Aspose.Cells.CellBorderType.Double:
            case Aspose.Cells.CellBorderType.MediumDashed:
            case Aspose.Cells.CellBorderType.MediumDashDot:
            case Aspose.Cells.CellBorderType.MediumDashDotDot:
            case Aspose.Cells.CellBorderType.SlantedDashDot:
                return true;
            default:
                return false;
        }
    }
}
