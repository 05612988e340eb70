/*
 * Captures a style's fill pattern and its foreground and background colors, so they can be
 * compared and later written back to another style. FromStyle builds the snapshot, AreEqual
 * compares two of them, and ApplyTo copies onto a target only the parts that carry a value.
 */
using System;
using Aspose.Cells;
using System.Drawing;

internal sealed class StyleSnapshot
{
    internal string Pattern;
    internal bool ForegroundDefined;
    internal CellColor2 ForegroundColor = new CellColor2(false);
    internal CellColor2 BackgroundColor = new CellColor2(false);
    public StyleSnapshot()
    {
    }
    /// <summary>
    /// Two nulls are equal and a single null is not; ForegroundDefined takes no part in the
    /// comparison.
    /// </summary>
    internal static bool AreEqual(StyleSnapshot first, StyleSnapshot second)
    {
        if(first == null && second == null)
        {
            return true;
        }
        if(first != null && second != null)
        {
            if(first.ForegroundColor.IsDifferentFrom(second.ForegroundColor))
            {
                return false;
            }
            if(first.BackgroundColor.IsDifferentFrom(second.BackgroundColor))
            {
                return false;
            }
            if(!first.Pattern.Equals(second.Pattern))
            {
                return false;
            }
            return true;
        }
        return false;
    }
    internal static StyleSnapshot FromStyle(Aspose.Cells.Style style, bool useAlternateIndex)
    {
        StyleSnapshot snapshot = new StyleSnapshot();
        snapshot.BackgroundColor.CopyFields(style.chxv);
        // An automatic background is stored with the AutomaticIndex type, its index taken from
        // chyr when useAlternateIndex is set and from chyq otherwise.
        if(style.chxv.IsAutomatic())
        {
            snapshot.BackgroundColor.SetColor(Aspose.Cells.ColorType.AutomaticIndex, useAlternateIndex ? style.chyr() : style.chyq());
        }
        snapshot.ForegroundColor.CopyFields(style.chxw);
        if(style.chxw.IsAutomatic())
        {
            snapshot.ForegroundColor.SetColor(Aspose.Cells.ColorType.AutomaticIndex, style.chys());
        }
        snapshot.Pattern = EnumStringConverter.adaz(style.Pattern);
        return snapshot;
    }
    internal void ApplyTo(Aspose.Cells.Style style, bool resetSolidForeground)
    {
        // A null or empty pattern leaves the target's pattern unchanged.
        if(Pattern != null && Pattern.Length > 0)
        {
            style.Pattern = EnumStringConverter.adbw(Pattern);
        }
        // A non-automatic color replaces the target's, records its modify flag and marks the fill
        // as applied; an automatic foreground only forces black when no foreground was defined,
        // the target background type is solid and resetSolidForeground is set.
        if(!ForegroundColor.IsAutomatic())
        {
            style.chxw.CopyFields(ForegroundColor);
            style.chyq(Aspose.Cells.StyleModifyFlag.ForegroundColor);
            style.IsFillApplied = true;
        }
        else
        {
        if(!ForegroundDefined && style.chxz == BackgroundType.Solid && resetSolidForeground)
        {
            style.ForegroundColor = Color.Black;
        }
        }
        if(!BackgroundColor.IsAutomatic())
        {
            style.chxv.CopyFields(BackgroundColor);
            style.chyq(Aspose.Cells.StyleModifyFlag.BackgroundColor);
            style.IsFillApplied = true;
        }
    }
}
