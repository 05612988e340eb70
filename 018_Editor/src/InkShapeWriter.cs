/*
 * Checks that the ink shape, the parent element and the output style sheet are present, then hands
 * all four arguments to the SVG shape exporter. The presentation context is passed on without a
 * check.
 */
using System;
using Aspose.Slides.Ink;

internal static class InkShapeWriter
{
    internal static void ApplyInkToShape(IInk ink, Element3 parentElement, CssStylesheet outputSlideLayer, PresentationContext shapesSelection)
    {
        if (ink == null)
        {
            throw new ArgumentNullException(StringResolver.bsm(-1069181346), StringResolver.bsm(-1069181084));
        }

        if (parentElement == null)
        {
            throw new ArgumentNullException(StringResolver.bsm(-1069181333), StringResolver.bsm(-1069181779));
        }

        if (outputSlideLayer == null)
        {
            throw new ArgumentNullException(StringResolver.bsm(-1069181344), StringResolver.bsm(-1069181854));
        }

        ImageShapeExporter.ExportShapeAsSvg(ink, parentElement, outputSlideLayer, shapesSelection);
    }
}
