/*
 * Lays out the element's outer XML on a page sized from the given point, stores that layout, and
 * returns its width and height as a PointF.
 */
using System;
using System.Drawing;

internal sealed class ImageSizeMeasurer : LazyInitRenderer
{
    internal SizedItem layout;

    public override PointF GetLocation(Point point, Uri baseUri)
    {
        DocumentLayout documentLayout = new DocumentLayout(ServiceLocator.GetInstance().GetContext().GetSettings().GetOptions());
        documentLayout.SetPageSize(new SizeF((float)point.X, (float)point.Y));
        // The layout stays in the field after the size is returned.
        layout = documentLayout.Render(Element.OuterXml, baseUri);
        return new PointF(layout.GetSize().Width, layout.GetSize().Height);
    }
}
