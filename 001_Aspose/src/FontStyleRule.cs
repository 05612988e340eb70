/*
 * Extends a CellData2 rule with a Font. It copies four base fields from a source rule, stores the
 * font and attaches itself to a collection in WriteFont, and produces bytes only when a font
 * exists and its cfev() is not negative.
 */
using Aspose.Cells;
using System;

internal sealed class FontStyleRule : CellData2
{
    internal Aspose.Cells.Font Font;

    internal FontStyleRule(CellData2 source)
    {
        base.bbhh = source.bbhh;
        base.bbhi = source.bbhi;
        base.ahwv = source.ahwv;
        base.ahww = source.ahww;
    }

    internal override void WriteFont(Aspose.Cells.Font font, IItemCollection collection)
    {
        this.Font = font;
        ((IAttachable)collection).Attach(this);
    }

    internal override byte[] ToBytes(Aspose.Cells.WorksheetCollection worksheets)
    {
        if (this.Font == null || this.Font.cfev() < 0)
        {
            return null;
        }
        return base.ahwz(this.Font, worksheets);
    }

    /// <summary>
    /// Once the base fields match, a missing font on either side is filled in from the other and
    /// counts as a match, so this comparison can change either rule.
    /// </summary>
    internal bool MatchesStyle(FontStyleRule other)
    {
        if (!base.ahxe(other))
        {
            return false;
        }
        if (this.Font == null)
        {
            this.Font = other.Font;
            return true;
        }
        if (other.Font == null)
        {
            other.Font = this.Font;
            return true;
        }
        return this.Font.Equals(other.Font);
    }
}
