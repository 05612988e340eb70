/*
 * Builds a document from two in-memory streams. Page markup goes through the HTML writer, wrapped
 * by SvgWriter, into the webpage stream, while the style writer fills its own stream. The first
 * BeginPage call writes the document head, and every BeginPage opens a page element that EndPage
 * closes; draw calls add elements inside it. Text items register their resource stream once, and a
 * stream whose hash is already known reuses the existing resource. Finish, also run by Dispose,
 * hands both streams to the resource provider; each stage runs once because its writer field is
 * then set to null.
 */
using System;
using System.Drawing;
using System.IO;

internal sealed class PdfDocumentWriter2 : PageWriter, IDisposable
{
    /// <summary>
    /// Incremented by BeginPage; used for progress events and as the page count when FinishStyles
    /// splits the style stream.
    /// </summary>
    private int _pageNumber;
    /// <summary>
    /// Set to null by FinishBeginCss, so a later Finish call skips that stage.
    /// </summary>
    private XmlReportWriter2 _htmlWriter;
    private readonly IdGenerator _imageFormatResolver;
    private readonly SvgWriter _content;
    private readonly string _footerPdfDocument;
    private readonly ITextCodec _resourceProvider;
    private readonly string _baseFooterFileName;
    /// <summary>
    /// Set to null by FinishStyles, so a later Finish call skips that stage.
    /// </summary>
    private ObjectStreamWriter _writer;
    private readonly MemoryStream _instrumentMemoryStream;       // Stream for style output, written out after the web page
    private readonly MemoryStream _webpageMemoryStream;          // Stream for webpage content writing
    private readonly PathParts _htmlContent;
    private readonly string _baseUrl;
    private readonly DocumentOwner _reporter;
    /// <summary>
    /// True until the first BeginPage call has written the document head.
    /// </summary>
    private bool _isFirst;

    #region constructor

    /// <summary>
    /// Creates new instance
    /// </summary>
    /// <param name="filename"></param>
    /// <param name="footerFileName">Name of the group written at the start of the document. Can be null.</param>
    /// <param name="resourceProvider"></param>
    /// <param name="stylesCache"></param>
    /// <param name="reporter"></param>
    internal PdfDocumentWriter2(string filename, string footerFileName, ITextCodec resourceProvider, TextStyleBase stylesCache, DocumentOwner reporter)
    {
        // Only resourceProvider is checked here; reporter and footerFileName may be null, and
        // ReportProgress returns early when there is no reporter.
        ArgumentValidator.NotNull(resourceProvider, StringDecoder2.GetString(1580695715));
        // Only the file name part is kept, so "out/report.html" becomes "report.html"; it names
        // the page added in FinishBeginCss.
        _baseFooterFileName = Path.GetFileName(filename);
        _footerPdfDocument = footerFileName;
        _imageFormatResolver = new IdGenerator();
        _resourceProvider = resourceProvider;
        _reporter = reporter;
        _htmlContent = _resourceProvider.CreateHeader();
        _baseUrl = _resourceProvider.GetBaseUrl();
        _instrumentMemoryStream = new MemoryStream();
        // The style writer must exist before the HTML writer, which takes it as an argument.
        _writer = new ObjectStreamWriter(_instrumentMemoryStream, stylesCache.GetCache());
        _webpageMemoryStream = new MemoryStream();
        // When the provider gives no base URL, a default name resolved through the header is
        // passed instead.
        _htmlWriter = new LowerCaseNameResolver(_webpageMemoryStream, _writer, _htmlContent, _baseUrl ?? _htmlContent.ResolveExtension(StringDecoder2.GetString(1580696418)));
        _content = new SvgWriter(_htmlWriter);
        _isFirst = true;
    }
    #endregion

    #region Implemenation

    public void BeginPage(float width, float height)
    {
        // Counting starts at 1: the first call raises _pageNumber from 0 to 1 before reporting.
        _pageNumber++;

        ReportProgress(_pageNumber, Range.RangeKind.Load);
        if (_isFirst)
        {
            _content.WriteDocType(StringDecoder2.GetString(1580695755), StringDecoder2.GetString(1580701066), StringDecoder2.GetString(1580701113), null);
            _content.AddBookmark(StringDecoder2.GetString(1580700799), false).BeginGroup();
            _content.StartElement(Code2.Meta).SetAttribute(AttributeKind2.HttpEquiv, StringDecoder2.GetString(1580700696)).SetAttribute(AttributeKind2.Content, string.Format(StringDecoder2.GetString(1580700709), _content.GetEncoding().WebName)).EndElement();
            _content.BeginNamedGroup(_footerPdfDocument).EndElement().BeginPath();
            _isFirst = false;
        }
        // Each page opens an element with only its width styled; EndPage closes it.
        _content.BeginMarker().EndAttribute().SetStyle(AttributeKey2.Position, StringDecoder2.GetString(1580696323)).SetStyle(AttributeKey2.Width, ColorFormatting.FormatFloat(width)).SetStyle(AttributeKey2.Overflow, StringDecoder2.GetString(1580700873)).EndStyleBlock();
    }

    public void EndPage()
    {
        // Closes the page element opened by BeginPage.
        _content.EndElement();
        ReportProgress(_pageNumber, Range.RangeKind.Render);
    }

    public void DrawMarker(float top, float width, float height)
    {
        _content.BeginRect().EndAttribute()
            .SetStyle(AttributeKey2.Top, ColorFormatting.FormatFloat(top))
            .SetStyle(AttributeKey2.BorderStyle, StringDecoder2.GetString(1580706923))
            .SetStyle(AttributeKey2.BorderColor, StringDecoder2.GetString(1580700866))
            .SetStyle(AttributeKey2.Width, ColorFormatting.FormatFloat(width));
        // Height is written only when positive; zero or a negative height leaves it unset.
        if (height > 0f)
            _content.SetStyle(AttributeKey2.Height, ColorFormatting.FormatFloat(height));
        _content.EndStyleBlock();
    }

    public void FlushPageContent()
    {
        _content.EndElement();
    }

    public void OnDocumentStart()
    {
    }

    public void OnPageSpacing(float spacing)
    {
    }

    /// <summary>
    /// Registers the item's stream as a resource once per name and file-name pair; an item with a
    /// null or empty name registers nothing.
    /// </summary>
    private void SaveImageResource(ItemSettings item)
    {
        if (string.IsNullOrEmpty(item.GetName()))
        {
            return;
        }
        string resultName = Path.GetFileName(item.ResolveDisplayName());
        if (!_writer.HasFileEntry(item.GetName(), resultName))
        {
            Stream stream = item.GetSession().GetStream();
            // The key combines the content hash with the stream length.
            string hash = string.Format(StringDecoder2.GetString(1580695684), ReportRenderer.ComputeHashHex(stream), stream.Length);
            // The lookup key is the hash plus the file extension; on a match, TryFindSameResource
            // sets resultName through ref and the stream is not added again.
            if (!_resourceProvider.TryFindSameResource(string.Format(StringDecoder2.GetString(1580695684), hash, Path.GetExtension(resultName)), ref resultName))
            {
                // The provider may return a different name; that name is stored under the hash key
                // so later identical streams reuse it.
                resultName = _resourceProvider.AddStreamFile(item.GetSession().GetStream(), resultName);
                _resourceProvider.AddResourceNameByHash(string.Format(StringDecoder2.GetString(1580695684), hash, Path.GetExtension(resultName)), resultName);
            }

            // Registration happens in both branches, so the next call with the same pair is
            // stopped by HasFileEntry.
            _writer.RegisterFile(item.GetName(), resultName);
        }
    }

    public void DrawText(ItemSettings item, string output, float size, FontStyle style, ColorValue9 color, float width,
         string text)
    {
        // The resource is registered before the text element that refers to it by name.
        SaveImageResource(item);
        _content.BeginText();

        _content.EndAttribute().SetStyle(AttributeKey2.FontSize, ColorFormatting.FormatFloat(size))
            .SetStyle(AttributeKey2.FontFamily, StringDecoder2.GetString(1580700880) + item.GetName() + StringDecoder2.GetString(1580700880))
            .SetStyle(AttributeKey2.Color, ColorFormatting.ColorToCss(color.ToDrawingColor()))
            .SetStyle(AttributeKey2.LetterSpacing, ColorFormatting.FormatFloat(width));
        // Bold and italic are tested separately, so both can apply at once.
        if ((style & FontStyle.Bold) == FontStyle.Bold)
            _content.SetStyle(AttributeKey2.FontWeight, StringDecoder2.GetString(1580697670));
        if ((style & FontStyle.Italic) == FontStyle.Italic)
            _content.SetStyle(AttributeKey2.FontStyle, StringDecoder2.GetString(1580697696));
        _content.EndStyleBlock().AddText(text).EndElement();
    }

    public void DrawLink(ItemSettings item, string output, float size, FontStyle style, ColorValue9 color, string text, string link)
    {
        // The title element wraps the text: DrawText closes its own element, and the line after it
        // closes this one.
        _content.AddTitle(link);

        // Links are drawn with zero letter spacing.
        DrawText(item, output, size, style, color, 0f, text);

        _content.EndElement();
    }

    public void DrawStyledText(float x, float y, EditableImage image, string name)
    {
        ImageFormat5 format;
        // The image format is detected from the bytes and passed on to AddImageBytes.
        string fileName = _imageFormatResolver.GenerateFileName(image.GetBytes(), IdGenerator.DetectionMode.Auto, out format);
        string resourceName = _resourceProvider.AddImageBytes(image.GetBytes(), format, fileName);
        _content.AddSizedElement(resourceName, image.GetSize(), x, y).EndElement();
    }
    #endregion

    #region Stream processing

    private void FinishBeginCss()
    {
        if (_htmlWriter != null)
        {
            // Closes the two elements that are still open before the content is flushed.
            _content.EndElement().EndElement();
            _htmlWriter.Flush();
            // The stream is rewound so the provider receives the page from its beginning.
            _webpageMemoryStream.Seek(0, SeekOrigin.Begin);
            _resourceProvider.AddHtmlPage(_webpageMemoryStream, _baseFooterFileName);

            _htmlWriter.Close();
            ((IDisposable)_htmlWriter).Dispose();
            _htmlWriter = null;
        }
    }
    private void FinishStyles()
    {
        if (_writer != null)
        {
            _writer.FlushWriter();
            // Rewound for the same reason, before the style data is handed on.
            _instrumentMemoryStream.Seek(0, SeekOrigin.Begin);
            // The stream is split only when there are several offsets, or a single offset before
            // its end. With offsets [0] and length 500 it is split; with [500] and length 500, or
            // with no offsets, it is added whole.
            if (_writer.GetOffsets().Count > 1 || (_writer.GetOffsets().Count == 1 && _writer.GetOffsets()[0] < _instrumentMemoryStream.Length))
            {
                ReportRenderer.SplitOutputByPages(_baseUrl ?? StringDecoder2.GetString(1580696418), _pageNumber, _writer, _instrumentMemoryStream, _resourceProvider);
            }
            else
            {
                _resourceProvider.AddStreamMedia(_instrumentMemoryStream, _baseUrl ?? StringDecoder2.GetString(1580696418));
            }
            _writer.CloseWriter();
            ((IDisposable)_writer).Dispose();
            _writer = null;
        }
    }

    /// <summary>
    /// Safe to call more than once, because both stages check their writer for null first.
    /// </summary>
    public void Finish()
    {
        FinishBeginCss();
        FinishStyles();
    }
    #endregion


    #region Dispose

    /// <summary>
    /// Finishes the output when disposing.
    /// </summary>
    /// <param name="disposing">When true, the output is finished.</param>
    protected void ReleaseResources(bool disposing)
    {
        // When disposing is false, nothing is finished.
        if (disposing)
        {
            Finish();
        }
    }

    public void Dispose()
    {
        ReleaseResources(true);
        GC.SuppressFinalize(this);
    }

    #endregion

    #region statistics reporting
    private void ReportProgress(int currentPage, Range.RangeKind eventType)
    {
        if (_reporter == null)
            return;
        // The second Range value is 50 for Load and 100 for Render; page 3 reports Range(3, 50,
        // Load) from BeginPage and Range(3, 100, Render) from EndPage.
        var totalOffset = eventType == Range.RangeKind.Load ? 50 : 100;
        _reporter.FireProgress(new Range(currentPage, totalOffset, eventType));
    }
    #endregion
}
