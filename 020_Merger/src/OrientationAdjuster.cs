/*
 * Loads a diagram from a stream, then sets the print orientation of each page the source lists to
 * the orientation the source requests. The load options and the save format both come from
 * source.bth(), so the output is saved in the same form the input was read with. Pages are trimmed
 * only after every listed page has been updated, and the result is returned as a new stream.
 */
using Aspose.Diagram;
using GalnoRas.Merger.Domain;
using System.IO;

internal sealed class OrientationAdjuster : DiagramExporterBase, FormatHandler2
{
    public OrientationAdjuster()
    {
    }

    public Stream AdjustOrientation(Stream stream, RangedDocumentSource source)
    {
        DiagramLoadOptions loadOptions = new DiagramLoadOptions(source.bth(), source.cvn());
        Diagram diagram = (Diagram)new DiagramLoader2(stream, loadOptions).atu;
        
        foreach (int pageIndex in source.all())
        {
            // Page numbers from source.all() are one-based, so page 1 maps to Pages[0].
            Page page = diagram.Pages[pageIndex - 1];
            Aspose.Diagram.PrintPageOrientationValue AsposePageOrientation = page.PageSheet.PrintProps.PrintPageOrientation.Value;
            PageOrientation GalnoRasPageOrientation = source.GetSource();
            // Any orientation other than Portrait or Landscape keeps the page's existing setting,
            // because the variable starts out holding it.
            switch (GalnoRasPageOrientation)
            {
                case PageOrientation.Portrait:
                    AsposePageOrientation = Aspose.Diagram.PrintPageOrientationValue.Portrait;
                    break;

                case PageOrientation.Landscape:
                    AsposePageOrientation = Aspose.Diagram.PrintPageOrientationValue.Landscape;
                    break;
            }

            page.PageSheet.PrintProps.PrintPageOrientation.Value = AsposePageOrientation;
        }

        TrimPages(diagram);
        return SaveToStream(diagram, source.bth());
    }
}
