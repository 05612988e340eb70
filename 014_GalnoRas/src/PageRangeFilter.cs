/*
 * Trims a loaded document down to the pages a conversion asks for, before the conversion runs.
 * Process first checks whether the options differ from a whole-document request; if they do,
 * ConvertInternal maps the file to a numeric category and dispatches to the matching handler in
 * handlersMap. The handlers share GetDocumentIndexesToRemove, which turns a start page and count,
 * or an explicit page list, into the page numbers or zero-based indexes to drop. Most handlers
 * remove those items from the loaded document in place, while the Word handler extracts the kept
 * pages into a new DOCX and builds a fresh converter around it. Without a valid license, every
 * range is cut to at most three pages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using SelneNo.FileFormats.Tiff;
using Aspose.Slides;
using ZenbeMex;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;

internal class PageRangeFilter : ConversionStep, IDocumentProcessor, ConversionHandler, ContentSegment
{
    #region Fields

    /// <summary>
    /// Used only by ConvertAsWord, to build the converter that wraps the extracted pages.
    /// </summary>
    private readonly ConverterSettings converterSettings;
    /// <summary>
    /// Keyed by the category number that FileCategoryMap returns; ConvertInternal forces XPS, SVG
    /// and CGM to 2 and the e-book types to 1 so they reuse the PDF and Word handlers.
    /// </summary>
    private readonly IDictionary<int, ConvertHandler> handlersMap;

    #endregion

    #region Constructors

    /// <summary>
    /// The map is filled once here, so adding a format means adding a handler method and its
    /// category key in this constructor.
    /// </summary>
    public PageRangeFilter(ConverterSettings settings)
    {
        this.converterSettings = settings;

        this.handlersMap = new Dictionary<int, ConvertHandler>();
        this.handlersMap.Add(4, this.ConvertAsExcel);
        this.handlersMap.Add(2, this.ConvertAsPdf);
        this.handlersMap.Add(1, this.ConvertAsWord);
        this.handlersMap.Add(5, this.ConvertAsImage);
        this.handlersMap.Add(3, this.ConvertAsPresentation);
        this.handlersMap.Add(7, this.ConvertAsPageRanged);
        this.handlersMap.Add(10, this.ConvertOneNote);
    }

    #endregion

    #region Methods

    #region Helpers

    /// <summary>
    /// Null options mean page 1, and the result is clamped to the page count, so a start of 12 in
    /// an 8-page document becomes 8.
    /// </summary>
    protected virtual int GetStartPage(IDocument document, IPagedConvertOptions options)
    {
        int documentPageCount = document.GetPageCount();
        return Math.Min(options != null ? options.PageNumber : 1, documentPageCount);
    }

    /// <summary>
    /// The count runs from the start page to the end of the document and is clamped by the
    /// requested count; with null options the request is int.MaxValue. Example: 10 pages, start 4
    /// and no count gives 10 - 4 + 1 = 7, or 3 without a valid license.
    /// </summary>
    protected virtual int GetPagesCount(IDocument document, IPagedConvertOptions options)
    {
        int remainingPagesCount = document.GetPageCount() - this.GetStartPage(document, options) + 1;
        if (!GalnoRas.Conversion.License.HasValidLicense)
        {
            return Math.Min(3, Math.Min(options != null ? options.PagesCount : int.MaxValue, remainingPagesCount));
        }

        return Math.Min(options != null ? options.PagesCount : int.MaxValue, remainingPagesCount);
    }

    /// <summary>
    /// Null options give an empty list, and callers read an empty list as "use the start page and
    /// count instead".
    /// </summary>
    protected static List<int> GetRequestedPages(IPageRangedConvertOptions options)
    {
        if (options == null)
        {
            return new List<int>();
        }

        List<int> pageNumbers;
        if (GalnoRas.Conversion.License.HasValidLicense)
        {
            pageNumbers = options.Pages;
        }
        else
        {
            // Without a valid license only the first three entries of the requested list are kept,
            // in their given order.
            pageNumbers = new List<int>();
            for (int i = 0; i < Math.Min(3, options.Pages.Count); i++)
            {
                pageNumbers.Add(options.Pages[i]);
            }
        }

        return pageNumbers;
    }

    /// <summary>
    /// Offset 0 keeps the results as 1-based page numbers, as the PDF handler's Pages.Delete needs
    /// them.
    /// </summary>
    private int[] GetPageNumbersToRemove(IDocument sourceDoc, ConvertOptions options)
    {
        return this.GetDocumentIndexesToRemove(sourceDoc, options, 0);
    }

    /// <summary>
    /// Pages are walked 1-based, and each page that is not kept is added with offset applied, so
    /// offset -1 yields zero-based indexes for collections indexed from 0. Example: 5 pages, start
    /// 2, count 2 and no page list gives endPage 3, pages 1, 4 and 5 to drop, and indexes 0, 3 and
    /// 4 with offset -1. The result is in ascending order, which the handlers rely on when they
    /// remove items from the end backwards.
    /// </summary>
    private int[] GetDocumentIndexesToRemove(IDocument sourceDoc, ConvertOptions options, int offset)
    {
        List<int> indexesToRemove = new List<int>();
        int documentPageCount = sourceDoc.GetPageCount();
        int startPage = this.GetStartPage(sourceDoc, options as IPagedConvertOptions);
        int endPage = startPage + this.GetPagesCount(sourceDoc, options as IPagedConvertOptions) - 1;
        // A copy is taken so that shifting by offset does not change the list that
        // GetRequestedPages returned, which for a licensed run is what options.Pages returns.
        List<int> pageNumbers = new List<int>(GetRequestedPages(options as IPageRangedConvertOptions));
        for (int i = 0; i < pageNumbers.Count; i++)
        {
            pageNumbers[i] = pageNumbers[i] + offset;
        }

        for (int pageNumber = 1; pageNumber <= documentPageCount; pageNumber++)
        {
            // An explicit page list takes precedence over the start page and count, and requested
            // numbers outside the document are simply never matched.
            if (pageNumbers.Count > 0)
            {
                if (!pageNumbers.Contains(pageNumber + offset))
                {
                    indexesToRemove.Add(pageNumber + offset);
                }
            }
            else if (pageNumber < startPage || pageNumber > endPage)
            {
                indexesToRemove.Add(pageNumber + offset);
            }
        }

        return indexesToRemove.ToArray();
    }

    #endregion

    #region Converts

    private IDocument ConvertAsExcel(IDocument sourceDoc, ConvertOptions options)
    {
        WorksheetTransformerBase workbook = (WorksheetTransformerBase)sourceDoc;

        int[] worksheetIndexesToRemove = this.GetDocumentIndexesToRemove(sourceDoc, options, -1);

        if (worksheetIndexesToRemove.Length == 0)
        {
            return workbook;
        }

        // Worksheets are removed from the highest index down so that each removal leaves the
        // indexes still to be used unchanged.
        for (int i = worksheetIndexesToRemove.Length - 1; i >= 0; i--)
        {
            workbook.GetDocument().Worksheets.RemoveAt(worksheetIndexesToRemove[i]);
        }

        return workbook;
    }

    private IDocument ConvertAsPdf(IDocument sourceDoc, ConvertOptions options)
    {
        // SVG and CGM are routed here by ConvertInternal but returned untouched, so of those
        // routed types only XPS and real PDFs are trimmed.
        if (sourceDoc.GetFileType() == PageDescriptionLanguageFileType.Svg)
        {
            return sourceDoc;
        }

        if (sourceDoc.GetFileType() == PageDescriptionLanguageFileType.Cgm)
        {
            return sourceDoc;
        }

        PdfSourceDocument pdf = (PdfSourceDocument)sourceDoc;

        int[] pageIndexesToRemove = this.GetPageNumbersToRemove(sourceDoc, options);

        if (pageIndexesToRemove.Length == 0)
        {
            return sourceDoc;
        }

        // Deleting from the last page number backwards keeps the remaining page numbers valid as
        // pages disappear.
        for (int i = pageIndexesToRemove.Length - 1; i >= 0; i--)
        {
            int pageNumber = pageIndexesToRemove[i];
            try
            {
                pdf.GetDocument().Pages.Delete(pageNumber);
            }
            catch { }
        }

        return pdf;
    }

    private IDocument ConvertAsPresentation(IDocument sourceDoc, ConvertOptions options)
    {
        List<ISlide> slidesToRemove = new List<ISlide>();

        ProtectedPresentationLoader presentation = (ProtectedPresentationLoader)sourceDoc;

        int[] slideIndexesToRemove = this.GetDocumentIndexesToRemove(sourceDoc, options, -1);
        if (slideIndexesToRemove.Length == 0)
        {
            return presentation;
        }

        // Slide objects are looked up first, while every index still points at the original
        // collection, and then removed by reference in a second pass.
        for (int i = slideIndexesToRemove.Length - 1; i >= 0; i--)
        {
            ISlide slide = presentation.GetDocument().Slides[slideIndexesToRemove[i]];
            slidesToRemove.Add(slide);
        }

        foreach (ISlide item in slidesToRemove)
        {
            presentation.GetDocument().Slides.Remove(item);
        }

        return presentation;
    }

    private IDocument ConvertAsWord(IDocument sourceDoc, ConvertOptions options)
    {
        WordsDocumentWrapper wordProcessing = (WordsDocumentWrapper)sourceDoc;

        int pageNumber = this.GetStartPage(sourceDoc, options as IPagedConvertOptions);
        int pagesCount = this.GetPagesCount(sourceDoc, options as IPagedConvertOptions);

        List<int> pageNumbers = GetRequestedPages(options as IPageRangedConvertOptions);

        // When the whole document is asked for, the source is returned as is and no extraction or
        // re-load happens.
        if (this.IsFullRangeConversionNeeded(wordProcessing, options))
        {
            return sourceDoc;
        }

        using (MemoryStream stream = new MemoryStream())
        {
            int i, j;
            Document resultDocument;
            if (pageNumbers.Count > 0)
            {
                // The first requested page is raised to at least 1 and starts the result document;
                // later pages are added only when they lie between 1 and the page count.
                i = pageNumbers[0] > 0 ? pageNumbers[0] : 1;
                resultDocument = wordProcessing.GetDocument().ExtractPages(i - 1, 1);
                for (int idx = 1; idx < pageNumbers.Count; idx++)
                {
                    if (pageNumbers[idx] > 0 && pageNumbers[idx] <= sourceDoc.GetPageCount())
                    {
                        j = pageNumbers[idx] > 0 ? pageNumbers[idx] : 1;
                        // Each later page is appended with KeepDifferentStyles so that its own
                        // styles are kept rather than merged into those of the first page.
                        resultDocument.AppendDocument(wordProcessing.GetDocument().ExtractPages(j - 1, 1), ImportFormatMode.KeepDifferentStyles);
                    }
                }

                SaveDocumentToStream(stream, resultDocument);
            }
            else
            {
                // ExtractPages takes a zero-based start index, hence pageNumber - 1.
                Document doc = wordProcessing.GetDocument().ExtractPages(pageNumber - 1, pagesCount);

                SaveDocumentToStream(stream, doc);
            }

            // The DOCX written to the stream is loaded again as word-processing input, and a new
            // converter is returned in place of the source document.
            ConvertRequestBuilder document = ConvertRequestBuilder.FromStream(stream, n => new WordProcessingLoadOptions());

            return WordDocumentConverter2.Create(this.converterSettings).CreateConverter(document);
        }
    }

    /// <summary>
    /// True only for a start of 1, a range reaching the last page by the document's own PageCount,
    /// and no explicit list; an unlicensed run on more than three pages ends at page 3 and so
    /// returns false.
    /// </summary>
    private bool IsFullRangeConversionNeeded(WordsDocumentWrapper wordProcessing, ConvertOptions options)
    {
        int pageNumber = this.GetStartPage(wordProcessing, options as IPagedConvertOptions);
        int pagesCount = this.GetPagesCount(wordProcessing, options as IPagedConvertOptions);
        int finalPageNumber = pageNumber + pagesCount - 1;

        int sourceDocPageCount = wordProcessing.GetDocument().PageCount;

        List<int> pageNumbers = GetRequestedPages(options as IPageRangedConvertOptions);
        return pageNumber == 1 && sourceDocPageCount == finalPageNumber && pageNumbers.Count == 0;
    }

    /// <summary>
    /// A failure while updating fields is ignored so that the document is still saved as DOCX.
    /// </summary>
    private static void SaveDocumentToStream(Stream stream, Document doc)
    {
        try
        {
            doc.UpdateFields();
        }
        catch { }

        doc.Save(stream, SaveFormat.Docx);
    }

    private IDocument ConvertAsImage(IDocument sourceDoc, ConvertOptions options)
    {
        int[] frameIndexesToRemove = this.GetDocumentIndexesToRemove(sourceDoc, options, -1);
        if (frameIndexesToRemove.Length == 0)
        {
            return sourceDoc;
        }

        // Only TIFF images are trimmed; any other image type, or a source that is not a
        // FrameCountingImage, comes back unchanged.
        TiffImage tiffImage = (sourceDoc as FrameCountingImage)?.GetDocument() as TiffImage;

        if (tiffImage == null)
        {
            return sourceDoc;
        }

        for (int i = frameIndexesToRemove.Length - 1; i >= 0; i--)
        {
            // Before frame 0 is removed, the active frame is moved to frame 1 so that the frame
            // being removed is not the active one.
            if (frameIndexesToRemove[i] == 0)
            {
                tiffImage.ActiveFrame = tiffImage.Frames[1];
            }

            tiffImage.RemoveFrame(frameIndexesToRemove[i]);
        }

        return sourceDoc;
    }

    private IDocument ConvertAsPageRanged(IDocument sourceDoc, ConvertOptions options)
    {
        // DiagramDocument sources are handed to ConvertAsCad, which removes masters instead of
        // pages.
        if (sourceDoc is DiagramDocument)
        {
            return this.ConvertAsCad(sourceDoc, options);
        }

        DiagramDocument2 diagram = (DiagramDocument2)sourceDoc;
        int[] pageIndexesToRemove = this.GetDocumentIndexesToRemove(sourceDoc, options, -1);
        if (pageIndexesToRemove.Length == 0)
        {
            return diagram;
        }

        List<Aspose.Diagram.Page> pagesToRemove = new List<Aspose.Diagram.Page>();
        // As in the presentation handler, pages are resolved by index first and then removed by
        // reference.
        for (int i = pageIndexesToRemove.Length - 1; i >= 0; i--)
        {
            Aspose.Diagram.Page page = diagram.GetDocument().Pages[pageIndexesToRemove[i]];
            pagesToRemove.Add(page);
        }

        foreach (Aspose.Diagram.Page item in pagesToRemove)
        {
            diagram.GetDocument().Pages.Remove(item);
        }

        return diagram;
    }

    private IDocument ConvertAsCad(IDocument sourceDoc, ConvertOptions options)
    {
        DiagramDocument2 diagram = (DiagramDocument2)sourceDoc;

        int[] pageIndexesToRemove = this.GetDocumentIndexesToRemove(sourceDoc, options, -1);
        if (pageIndexesToRemove.Length == 0)
        {
            return diagram;
        }

        // The same page range is applied to the diagram's Masters collection, using zero-based
        // indexes.
        List<Aspose.Diagram.Master> pagesToRemove = new List<Aspose.Diagram.Master>();
        for (int i = pageIndexesToRemove.Length - 1; i >= 0; i--)
        {
            Aspose.Diagram.Master page = diagram.GetDocument().Masters[pageIndexesToRemove[i]];
            pagesToRemove.Add(page);
        }

        foreach (Aspose.Diagram.Master item in pagesToRemove)
        {
            diagram.GetDocument().Masters.Remove(item);
        }

        return diagram;
    }

    private IDocument ConvertOneNote(IDocument sourceDoc, ConvertOptions options)
    {
        NoteDocumentLoader notebook = (NoteDocumentLoader)sourceDoc;

        int[] pageIndexesToRemove = this.GetDocumentIndexesToRemove(sourceDoc, options, -1);
        if (pageIndexesToRemove.Length == 0)
        {
            return notebook;
        }

        List<Aspose.Note.Page> pagesToRemove = new List<Aspose.Note.Page>();
        for (int i = pageIndexesToRemove.Length - 1; i >= 0; i--)
        {
            // Notebook pages are indexed by their position in the list returned by GetChildNodes
            // for Page nodes.
            Aspose.Note.Page page = notebook.GetDocument().GetChildNodes<Aspose.Note.Page>()[pageIndexesToRemove[i]];
            pagesToRemove.Add(page);
        }

        foreach (Aspose.Note.Page item in pagesToRemove)
        {
            notebook.GetDocument().RemoveChild<Aspose.Note.Page>(item);
        }

        return notebook;
    }

    /// <summary>
    /// A category with no handler in the map, for example a file type FileCategoryMap does not
    /// place, leaves the document unchanged.
    /// </summary>
    protected virtual IDocument ConvertInternal(IDocument sourceDoc, ConvertOptions options)
    {
        FileCategoryMap tp = new FileCategoryMap();
        int docFileTypeInt = tp.GetCategory(sourceDoc.GetFileType().Extension);
        if (sourceDoc.GetFileType() == PageDescriptionLanguageFileType.Xps ||
            sourceDoc.GetFileType() == PageDescriptionLanguageFileType.Svg ||
            sourceDoc.GetFileType() == PageDescriptionLanguageFileType.Xps ||
            sourceDoc.GetFileType() == PageDescriptionLanguageFileType.Cgm)
        {
            docFileTypeInt = 2;// Pdf
        }
        if (sourceDoc.GetFileType() == EBookFileType.Azw3 ||
            sourceDoc.GetFileType() == EBookFileType.Mobi ||
            sourceDoc.GetFileType() == EBookFileType.Epub)
        {
            docFileTypeInt = 1;// Word
        }

        if (this.handlersMap.ContainsKey(docFileTypeInt))
        {
            return this.handlersMap[docFileTypeInt].Invoke(sourceDoc, options);
        }

        return sourceDoc;
    }

    /// <summary>
    /// The cancellation token is accepted but not passed on to the handlers.
    /// </summary>
    public IDocument Process(IDocument inputDocument, ConvertOptions options, CancellationToken cancellationToken = default(CancellationToken))
    {
        if (!this.IsBaseConvertionNeeded(options))
        {
            return inputDocument;
        }

        return this.ConvertInternal(inputDocument, options);
    }

    /// <summary>
    /// Defaults (page 1, count int.MaxValue, empty list) mean no trimming; a later start page, a
    /// finite count or any listed page turns it on.
    /// </summary>
    private bool IsBaseConvertionNeeded(ConvertOptions options)
    {
        bool result = false;
        if (options is IPagedConvertOptions pagedOptions)
        {
            if (pagedOptions.PageNumber > 1 || pagedOptions.PagesCount != int.MaxValue)
            {
                result = true;
            }
        }

        if (options is IPageRangedConvertOptions pageRangedOptions && pageRangedOptions.Pages.Count > 0)
        {
            result = true;
        }

        return result;
    }

    #endregion

    #endregion

    /// <summary>
    /// Shared signature of every handler stored in handlersMap.
    /// </summary>
    private delegate IDocument ConvertHandler(IDocument sourceDoc, ConvertOptions options);
}
