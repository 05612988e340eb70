/*
 * Restricts paged conversion to the opening pages of a document: output always starts at page 1
 * and covers at most three pages.
 */
using GalnoRas.Conversion;
using GalnoRas.Conversion.Options.Convert;
using System;

internal sealed class PagedImageConverter : PageRangeFilter, ConversionHandler, IDocumentProcessor
{
    public PagedImageConverter(ConverterSettings settings)
      : base(settings) { }

    protected override int GetStartPage(IDocument document, IPagedConvertOptions options) => 1;

    /// <summary>
    /// The result is the smallest of 3, the requested count, and the pages from the start page
    /// onward; a 10-page document with 5 pages requested gives 3.
    /// </summary>
    protected override int GetPagesCount(IDocument document, IPagedConvertOptions options) => Math.Min(3, Math.Min(options.PagesCount, document.GetPageCount2() - this.GetStartPage(document, options) + 1));

    protected override IDocument PrepareDocument(IDocument document, ConvertOptions options)
    {
        // Without a valid licence, a document longer than three pages has any explicit page list
        // cleared before the base preparation; otherwise the document is returned unchanged.
        if (!License.HasValidLicense && document.GetPageCount2() > 3)
        {
            (options as IPageRangedConvertOptions)?.Pages.Clear();
            return base.PrepareDocument(document, options);
        }
        return document;
    }
}
