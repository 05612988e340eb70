/*
 * A renderer variant that makes a PageExporter(true) for metrics and an ExportOptions3 with
 * amvo(true). MeasureContent copies the exporter's output into the caller's stream and returns the
 * size held by the document.
 */
using System.Drawing;
using System.IO;

internal sealed class SizeMeasurer : PageRenderer7
{
    internal override GraphicElement3 CreateFontMetrics()
    {
        return new PageExporter(true);
    }

    internal override LayoutResult BuildDocument(IRenderOptions2 options)
    {
        ExportOptions3 result = new ExportOptions3();
        result.amvo(true);
        return result;
    }

    internal override SizeF MeasureContent(Document7 document, GraphicElement3 element, Stream output)
    {
        PageExporter exporter = (PageExporter)element;
        // A depth of 0 returns SizeF.Empty and writes nothing to the output.
        if (exporter.GetDepth() == 0)
            return SizeF.Empty;
        CopyStream(exporter.GetOutputStream(), output);
        return document.ctjg().amvl();
    }
}
