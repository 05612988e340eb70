/*
 * Moves one page of a diagram to a new position by rebuilding the page list in a fresh diagram,
 * with the source masters copied first, and returns it saved in the requested format.
 */
using Aspose.Diagram;
using System.IO;
#pragma warning disable 1591

// Summary:
// Represents Visio document.
internal sealed class VisioPageReorderer : DiagramExporterBase, IDocumentProcessor
{
    public VisioPageReorderer()
    {
    }

    public Stream MovePage(Stream stream, RangeOptions options)
    {
        Diagram target;
        Diagram source;
        int i;

        DiagramLoadOptions loadOptions = new DiagramLoadOptions(options.GetFormat(), options.GetName());

        source = new DiagramLoader2(stream, loadOptions).document;
        Page page = source.Pages[options.GetIndex() - 1];
        source.Pages.Remove(page);

        target = new DiagramLoader2().document;

        // Adding masters collection
        foreach (Master master in source.Masters)
        {
            target.Masters.Add(master);
        }

        // GetCount is the 1-based target position: with pages A to D, index 1 and count 3, the
        // loop yields B, C, A, D; a count of 0 or above the page total never matches, so the moved
        // page is left out.
        if (options.GetCount() == 1)
        {
            target.Pages.Add(page);
        }

        for (i = 1; i <= source.Pages.Count; i++)
        {
            target.Pages.Add(source.Pages[i - 1]);
            if (options.GetCount() == i + 1)
            {
                target.Pages.Add(page);
            }
        }

        target.Pages.Remove(target.Pages[0]);

        TrimPages(target);

        return SaveToStream(target, options.GetFormat());
    }
}
#pragma warning restore 1591
