/*
 * Moves one page of a word-processing document to a new position and exports the result in the
 * requested format. TrimToPageRange loads the document, lays out its pages, and records in a
 * RangeState the page to move, its target position and the page total. The private Merge uses that
 * state to cut the document into page ranges and reassemble them. The public Merge wraps this and,
 * without a license, passes the output through an extra conversion step.
 */
using System.IO;

internal sealed class PageRangeExtractor : DocumentExporter, IDocumentProcessor
{
    public PageRangeExtractor()
    {
    }

    public System.IO.Stream Merge(System.IO.Stream source, RangeOptions options)
    {
        WordsLoadOptions loadOptions = new WordsLoadOptions(options.GetFormat(), options.GetName(), false);
        System.IO.MemoryStream result = this.TrimToPageRange(source, loadOptions, options);
        if (!GalnoRas.Merger.License.CheckLicense())
        {
            return DocumentExporter.ConvertStream(result, options.GetFormat(), options.GetName());
        }
        else
        {
            return result;
        }
    }

    public System.IO.MemoryStream TrimToPageRange(System.IO.Stream source, WordsLoadOptions loadOptions, RangeOptions options)
    {
        ZenbeMex.Document doc = new WordsDocumentLoader(source, loadOptions).document;
        ZenbeMex.Layout.LayoutCollector collector = new ZenbeMex.Layout.LayoutCollector(doc);
        doc.UpdatePageLayout();
        PageExtractor extractor = new PageExtractor(collector);
        PageRangeExtractor.RangeState data = new PageRangeExtractor.RangeState();
        data.TotalPages = doc.PageCount;
        // GetIndex gives the page to move and GetCount the position it ends up at, both 1-based.
        data.StartPage = options.GetIndex();
        data.EndPage = options.GetCount();
        data.LayoutSource = extractor;
        data.SourceDocument = extractor.GetPage(options.GetIndex());
        // When start equals end, neither branch runs, the flags stay false, and the full page
        // range 1 to TotalPages is rebuilt unchanged below.
        if (data.StartPage < data.EndPage)
        {
            data.HasLeading = data.StartPage > 1;
            data.HasTrailing = data.EndPage < data.TotalPages;
            data.IsReversed = false;
        }
        else if (data.EndPage < data.StartPage)
        {
            data.HasLeading = data.EndPage > 1;
            data.HasTrailing = data.StartPage < data.TotalPages;
            data.IsReversed = true;
        }

        ZenbeMex.Document mergedDocument = data.StartPage == data.EndPage
            ? new WordsDocumentLoader(extractor.GetPageRange(1, data.TotalPages), true).document
            : PageRangeExtractor.Merge(data);
        collector.Document = null;
        mergedDocument = DocumentExporter.LimitPages(mergedDocument);
        return DocumentExporter.ExportToStream(options.GetFormat(), mergedDocument);
    }

    /// <summary>
    /// Forward case, with total 10, start 3 and end 6: the middle is pages 4 to 6 followed by page
    /// 3, giving 1-2, 4-6, 3, 7-10. Reversed case, with start 6 and end 3: the source page is
    /// followed by pages 3 to 5, giving 1-2, 6, 3-5, 7-10. Either way, the moved page lands at
    /// position end.
    /// </summary>
    private static ZenbeMex.Document Merge(PageRangeExtractor.RangeState data)
    {
        ZenbeMex.Document firstSection;
        int lowerBound = 1;
        int upperBound = data.IsReversed ? data.EndPage - 1 : data.StartPage - 1;
        int lowerMergeBoundary = data.IsReversed ? data.StartPage + 1 : data.EndPage + 1;
        int maxBound = data.TotalPages;
        int middleLowerBound = data.IsReversed ? data.EndPage : data.StartPage + 1;
        int middleUpperBound = data.IsReversed ? lowerMergeBoundary - 2 : lowerMergeBoundary - 1;
        ZenbeMex.Document middlePart =
            data.LayoutSource.GetPageRange(middleLowerBound, middleUpperBound);
        if (data.IsReversed)
        {
            data.SourceDocument.AppendDocument(middlePart, ZenbeMex.ImportFormatMode.KeepSourceFormatting);
        }
        else
        {
            middlePart.AppendDocument(data.SourceDocument, ZenbeMex.ImportFormatMode.KeepSourceFormatting);
        }

        firstSection = data.HasLeading ? data.LayoutSource.GetPageRange(lowerBound, upperBound) :
                           new ZenbeMex.Document();
        ZenbeMex.Document thirdSection = data.HasTrailing
                                                 ? data.LayoutSource.GetPageRange(lowerMergeBoundary, maxBound)
                                                 : new ZenbeMex.Document();
        // The fresh document is emptied so the assembled result begins with the appended pages.
        if (!data.HasLeading)
        {
            firstSection.RemoveAllChildren();
        }

        firstSection.AppendDocument(data.IsReversed ? data.SourceDocument : middlePart,
            ZenbeMex.ImportFormatMode.KeepSourceFormatting);
        if (data.HasTrailing)
        {
            firstSection.AppendDocument(thirdSection, ZenbeMex.ImportFormatMode.KeepSourceFormatting);
        }

        return new WordsDocumentLoader(firstSection, true).document;
    }

    /// <summary>
    /// Carries the page numbers and flags computed in TrimToPageRange into the static Merge.
    /// SourceDocument holds only the page being moved.
    /// </summary>
    private sealed class RangeState
    {
        public int TotalPages;
        public int StartPage;
        public PageExtractor LayoutSource;
        public int EndPage;
        public ZenbeMex.Document SourceDocument;
        public bool HasLeading;
        public bool HasTrailing;
        public bool IsReversed;

        public RangeState()
        {
        }
    }
}
