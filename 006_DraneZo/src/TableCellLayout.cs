/*
 * Reads table information, caption and cell values from a property scope and computes a content
 * rectangle inside given dimensions by subtracting insets taken from that table information. The
 * horizontal insets depend on the alignment property, and the vertical ones come from cgmb and
 * cgmc.
 */
using System.Drawing;

internal sealed class TableCellLayout : ReportElement {
    private OutlineTree tableInfo;
    private INumericValue2 captions;
    private CellBox cells;

    public override void __n19edaee0f04be08430b5e527(ChainedScope a) {
        base.__n19edaee0f04be08430b5e527(a);
        tableInfo = a.GetJat();
        captions = a.Lookup(PropertyId.FO_TABLE_CAPTION).__n25955c97828bb95f33ae177a();
        cells = a.Lookup(PropertyId.FO_TABLE_CELL). __nc8564fb7cf7f676737687b1b  ();
        if ( GetCaptionCount() >  1 ) {
            if ( GetTop() == 126 ) {
            bpck().__n78b6406093466f890cc2d1a6(this,bpcv(),bpce());
            }
        }
    }

    public OutlineTree GetTableInfo() {
        return tableInfo;
    }

    public int GetCaptionCount() {
        return  captions. Offset ();
    }

    public int GetCellCount() {
        return  ((INumericValue2)cells).  Offset ();
    }

    /// <summary>
    /// e is the x offset and f the trailing inset. PR_HYPHENATION_REMAIN_CHARACTER_COUNT swaps the
    /// default cglz and cgma pair, while PR_LEFT and PR_RETRIEVE_BOUNDARY use cglx and cgly
    /// instead.
    /// </summary>
    public override System.Drawing.RectangleF GetBounds(BoxContext a) {
        LengthValue2 b = LookupFirst(5);
        LengthValue2 c = LookupSecond(5);
        PropertyId d = (PropertyId) GetAlignment().ckbg();
        int e;
        int f;
        switch (d) {
        case PropertyId.PR_HYPHENATION_REMAIN_CHARACTER_COUNT:
            e = ((INumericValue2) tableInfo.cgma  ).Offset(b);
            f = ((INumericValue2) tableInfo.cglz  ).Offset(b);
            break;
        case PropertyId.PR_LEFT:
        case PropertyId.PR_RETRIEVE_BOUNDARY:
            e = ((INumericValue2) tableInfo.cglx  ).Offset(b);
            f = ((INumericValue2) tableInfo.cgly  ).Offset(b);
            break;
        default:
            e = ((INumericValue2) tableInfo.cglz  ).Offset(b);
            f = ((INumericValue2) tableInfo.cgma  ).Offset(b);
            break;
        }
        int g = ((INumericValue2) tableInfo.cgmb.dgji(c).  __nc8564fb7cf7f676737687b1b ()).Offset(c);
        int h = ((INumericValue2) tableInfo.cgmc.dgji(c).  __nc8564fb7cf7f676737687b1b ()).Offset(c);
        // Example: with arwf 200, e 10 and f 20, the rectangle starts at x 10 and is 200 - 10 - 20
        // = 170 wide; the height shrinks by g and h the same way.
        return new System.Drawing.RectangleF((float) e, (float) g, (float) (a.arwf - e - f), (float) (a.arwg - g - h));
    }

    internal override string GetDefaultLabel() {
        return StringTable5.Lookup(-844727041 );
    }

    public override string GetTagName() {
        return StringTable5.Lookup(-844730083 );
    }

    public override int GetTypeId() {
        return 58;
    }
}
