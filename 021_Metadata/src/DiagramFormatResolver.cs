/*
 * Translates the Aspose.Diagram load format held by a LoadFormatHolder into the library's own
 * DiagramFormat value, with one case for each of the five Visio formats handled.
 */
using Aspose.Diagram;
using GalnoRas.Metadata.Formats.Document;

internal sealed class DiagramFormatResolver
{
    private readonly LoadFormatHolder formatHolder;

    public DiagramFormatResolver(LoadFormatHolder formatHolder)
    {
        this.formatHolder = formatHolder;
    }

    public GalnoRas.Metadata.Formats.Document.DiagramFormat GetDiagramFormat()
    {
        // The holder is asked on every call, so a change in its load format shows up in the next
        // result.
        switch (formatHolder.LoadFormat())
        {
            case Aspose.Diagram.LoadFileFormat.Vdx:
                return GalnoRas.Metadata.Formats.Document.DiagramFormat.Vdx;
            case Aspose.Diagram.LoadFileFormat.Vsd:
                return GalnoRas.Metadata.Formats.Document.DiagramFormat.Vsd;
            case Aspose.Diagram.LoadFileFormat.Vsdx:
                return GalnoRas.Metadata.Formats.Document.DiagramFormat.Vsdx;
            case Aspose.Diagram.LoadFileFormat.Vss:
                return GalnoRas.Metadata.Formats.Document.DiagramFormat.Vss;
            case Aspose.Diagram.LoadFileFormat.Vsx:
                return GalnoRas.Metadata.Formats.Document.DiagramFormat.Vsx;
            // Any other load format becomes Unknown instead of raising an error.
            default:
                return GalnoRas.Metadata.Formats.Document.DiagramFormat.Unknown;
        }
    }
}
