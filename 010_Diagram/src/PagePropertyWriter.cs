/*
 * Writes fourteen page properties from a PageProps as XML elements, one private method per
 * property, in the fixed order set by WriteAll. Eight of them are plain doubles. Five pass a
 * formula (Ufe) together with an enum value cast to int, and InhibitSnap is written as a boolean.
 * Element names come from the string table.
 */
using Aspose.Diagram;

internal sealed class PagePropertyWriter
{
    /// <summary>
    /// Source of every value written; this class only reads it.
    /// </summary>
    private PageProps pageProps;
    private XmlStreamWriter writer;

    /// <summary>
    /// Stores references only; nothing is written until WriteAll is called.
    /// </summary>
    internal PagePropertyWriter(PageProps props, XmlStreamWriter xmlWriter)
    {
        this.pageProps=props;
        this.writer=xmlWriter;
    }

    /// <summary>
    /// The call order here is the element order in the output, so reordering these calls changes
    /// the XML produced.
    /// </summary>
    internal void WriteAll()
    {
        this.WritePageWidth();
        this.WritePageHeight();
        this.WriteShdwOffsetX();
        this.WriteShdwOffsetY();
        this.WritePageScale();
        this.WriteDrawingScale();
        this.WriteDrawingSizeType();
        this.WriteDrawingResizeType();
        this.WriteDrawingScaleType();
        this.WriteShdwType();
        this.WriteInhibitSnap();
        this.WriteUIVisibility();
        this.WriteShdwObliqueAngle();
        this.WriteShdwScaleFactor();
    }

    private void WritePageWidth()
    {
        this.writer.WriteDoubleValueElement(StringTable.GetString2(-231455849),this.pageProps.PageWidth);
    }

    private void WritePageHeight()
    {
        this.writer.WriteDoubleValueElement(StringTable.GetString2(-231456153),this.pageProps.PageHeight);
    }

    private void WriteShdwOffsetX()
    {
        this.writer.WriteDoubleValueElement(StringTable.GetString2(-231456144),this.pageProps.ShdwOffsetX);
    }

    private void WriteShdwOffsetY()
    {
        this.writer.WriteDoubleValueElement(StringTable.GetString2(-231456190),this.pageProps.ShdwOffsetY);
    }

    private void WritePageScale()
    {
        this.writer.WriteDoubleValueElement(StringTable.GetString2(-231456212),this.pageProps.PageScale);
    }

    private void WriteDrawingScale()
    {
        this.writer.WriteDoubleValueElement(StringTable.GetString2(-231456196),this.pageProps.DrawingScale);
    }

    private void WriteDrawingSizeType()
    {
        // The formula and the value are written together; the enum is cast to int, so the written
        // number is its numeric value, not its name.
        this.writer.WriteFormulaElement(StringTable.GetString2(-231456241),this.pageProps.DrawingSizeType.Ufe,(int)this.pageProps.DrawingSizeType.Value);
    }

    private void WriteDrawingResizeType()
    {
        this.writer.WriteFormulaElement(StringTable.GetString2(-231456099),this.pageProps.DrawingResizeType.Ufe,(int)this.pageProps.DrawingResizeType.Value);
    }

    private void WriteDrawingScaleType()
    {
        this.writer.WriteFormulaElement(StringTable.GetString2(-231456235),this.pageProps.DrawingScaleType.Ufe,(int)this.pageProps.DrawingScaleType.Value);
    }

    private void WriteShdwType()
    {
        this.writer.WriteFormulaElement(StringTable.GetString2(-231456039),this.pageProps.ShdwType.Ufe,(int)this.pageProps.ShdwType.Value);
    }

    private void WriteInhibitSnap()
    {
        // The only boolean element; InhibitSnap is passed whole instead of being split into
        // formula and value.
        this.writer.WriteBoolValueElement(StringTable.GetString2(-231456004),this.pageProps.InhibitSnap);
    }

    private void WriteUIVisibility()
    {
        this.writer.WriteFormulaElement(StringTable.GetString2(-231456050),this.pageProps.UIVisibility.Ufe,(int)this.pageProps.UIVisibility.Value);
    }

    private void WriteShdwObliqueAngle()
    {
        this.writer.WriteDoubleValueElement(StringTable.GetString2(-231456088),this.pageProps.ShdwObliqueAngle);
    }

    private void WriteShdwScaleFactor()
    {
        this.writer.WriteDoubleValueElement(StringTable.GetString2(-231456073),this.pageProps.ShdwScaleFactor);
    }
}
