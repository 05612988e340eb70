/*
 * Pairs a border type and color with a drawable and a primary flag, and ranks two entries: a
 * primary entry beats a non-primary one, and otherwise the ranking falls to IsHeavierThan.
 */
using System.Drawing;

internal sealed class BorderEntry : BorderStyle2
{
    private IDrawable2 bd;
    private bool isPrimary;

    internal BorderEntry(IDrawable2 bd, Aspose.Cells.CellBorderType bt, Color c)
        : base(bt, c)
    {
        this.bd = bd;
        // The three-argument form leaves the entry non-primary, so it loses to any primary entry
        // in HasHigherPriority.
        this.isPrimary = false;
    }

    internal BorderEntry(IDrawable2 bd, Aspose.Cells.CellBorderType bt, Color c, bool isPrimary)
        : base(bt, c)
    {
        this.bd = bd;
        this.isPrimary = isPrimary;
    }

    internal IDrawable2 GetStyle()
    {
        return bd;
    }

    internal bool HasHigherPriority(BorderEntry cb)
    {
        if (!cb.isPrimary && isPrimary)
        {
            return true;
        }
        if (cb.isPrimary && !this.isPrimary)
        {
            return false;
        }
        return this.IsHeavierThan((BorderStyle2)cb);
    }
}
