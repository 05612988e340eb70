/*
 * Base for tile brushes that stores a tile box, a view box and a tile mode, plus two names both
 * set from the same string-table entry. The copy method takes the boxes and mode from another
 * TileBrushBase and leaves the names as they are.
 */
using System.Drawing;
using System.Linq;

internal abstract class TileBrushBase : ElementHolder
{
    private System.Drawing.RectangleF tileBox;
    private System.Drawing.RectangleF viewBox;
    private Aspose.Page.XPS.XpsModel.XpsTileMode tileMode;
    private string tileName = StringTable5.Lookup(-845081892);
    private string tileRefName = StringTable5.Lookup(-845081892);
    internal TileBrushBase(DocumentContext4 pXDoc, System.Drawing.RectangleF pFrom, System.Drawing.RectangleF pTo) : base(pXDoc)
    {
        SetTileBox(pFrom);
        SetViewBox(pTo);
    }

    /// <summary>
    /// Leaves both boxes at the default RectangleF and the tile mode at its default value.
    /// </summary>
    internal TileBrushBase(DocumentContext4 pXDoc) : base(pXDoc)
    {
    }

    public System.Drawing.RectangleF GetTileBox()
    {
        return tileBox;
    }

    public void SetTileBox(System.Drawing.RectangleF pFrom)
    {
        tileBox = pFrom;
    }

    public System.Drawing.RectangleF GetViewBox()
    {
        return viewBox;
    }

    public void SetViewBox(System.Drawing.RectangleF pTo)
    {
        viewBox = pTo;
    }

    public Aspose.Page.XPS.XpsModel.XpsTileMode GetTileMode()
    {
        return tileMode;
    }

    public void SetTileMode(Aspose.Page.XPS.XpsModel.XpsTileMode pTileMode)
    {
        tileMode = pTileMode;
    }

    internal string GetTileName()
    {
        return tileName;
    }

    internal string GetTileRefName()
    {
        return tileRefName;
    }

    internal override void __n07ea3690ae6599e4355ffce7(DocumentNode2 pRes)
    {
        // Throws InvalidCastException when pRes is not a TileBrushBase. RectangleF is a struct, so
        // the boxes are copied by value.
        var brushX = (TileBrushBase) pRes;
        tileBox = brushX.tileBox;
        viewBox = brushX.viewBox;
        tileMode = brushX.GetTileMode();
        base.__n07ea3690ae6599e4355ffce7(brushX);
    }

}
