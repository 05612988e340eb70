/*
 * Builds a new diagram holding only the source pages listed in the options, in the listed order,
 * and returns it saved to a rewound memory stream. All source masters are added to the new diagram
 * before any page.
 */
using Aspose.Diagram;
using System.IO;
#pragma warning disable 1591

// Summary:
// Represents Visio document.
internal sealed class StreamTransformer2 : DiagramExporterBase, IStreamConverter
{
    public StreamTransformer2()
    {
    }
    // Summary:
    // Applys options to the specified file.
    //
    // Parameters:
    //   stream:
    //     The stream.
    //
    //   options:
    //     Merge options.
    //
    // Returns:
    //     Returns affected stream.
    public Stream ConvertStream(Stream stream, ExtractParameters options)
    {
        Diagram target;
        Diagram source;
        DiagramLoadOptions loadOptions = new DiagramLoadOptions(options.GetFormat(), options.GetName());

        source = new DiagramLoader2(stream, loadOptions).document;

        target = new DiagramLoader2().document;

        // Adding masters collection
        foreach (Master master in source.Masters)
        {
            target.Masters.Add(master);
        }

        // Get from specified roder
        foreach (int n in options.GetItems())
        {
            // Items are 1-based page numbers: item 1 takes source page 0.
            Page page = source.Pages[n - 1];
            target.Pages.Add(page);
        }

        // Removes the page the freshly created target starts with, leaving only the copied pages.
        target.Pages.Remove(target.Pages[0]);

        TrimPages(target);

        return SaveDiagram(target, options.GetFormat());
    }

    /// <summary>
    /// Maps the format, saves, and rewinds the stream so callers read from the start.
    /// </summary>
    private Stream SaveDiagram(Diagram diagram, FileFormat2 format)
    {
        MemoryStream result = new MemoryStream();
        SaveFileFormat saveFormat = FormatMapper3.GetDiagramSaveFormat(format);

        diagram.Save(result, saveFormat);
        result.Position = 0;

        return result;
    }
}
#pragma warning restore 1591
