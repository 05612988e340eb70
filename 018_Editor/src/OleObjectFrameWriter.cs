/*
 * Checks that the frame, element and stylesheet are present, then exports the OLE frame as SVG
 * through ImageShapeExporter.ExportShapeAsSvg; context is passed on unchecked.
 */
using System;
using Aspose.Slides;

internal static class OleObjectFrameWriter
{
    internal static void WriteOleObject(IOleObjectFrame frame, Element3 element,
        CssStylesheet stylesheet, PresentationContext context)
    {
        // The object cast makes this a plain reference test on the interface.
        if ((object) frame == null)
            throw new ArgumentNullException("frame",
                "Required frame IOleObjectFrame for ole object serialization.");
        if (element == null)
            throw new ArgumentNullException("options",
                "Required options PlainTextSaveOptions for ole object serialization to plain text.");
        if (stylesheet == null)
            throw new ArgumentNullException("adapter",
                "Required adapter PresentationAdapter for ole object serialization to plain text.");
        ImageShapeExporter.ExportShapeAsSvg(frame, element, stylesheet, context);
    }
}
