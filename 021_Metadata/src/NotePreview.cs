using Aspose.Note;
using Aspose.Note.Saving;
using GalnoRas.Metadata.Options;
using System.IO;

/// <summary>
/// Represents OneNote document wrapper
/// </summary>
internal sealed class NotePreview : PagePreviewer
{
    private readonly Aspose.Note.Document document;
    private readonly SaveFormat saveFormat;

    /// <summary>
    /// Initializes a new instance of the <see cref="NotePreview"/> class.
    /// </summary>
    /// <param name="options">The options.</param>
    /// <param name="document">The document.</param>
    public NotePreview(PreviewOptions options, Aspose.Note.Document document) : base(options)
    {
        this.document = document;
        // Only PNG and BMP map directly; every other preview format renders as JPEG.
        switch (options.PreviewFormat)
        {
            case PreviewOptions.PreviewFormats.PNG:
                saveFormat = SaveFormat.Png;
                break;
            case PreviewOptions.PreviewFormats.BMP:
                saveFormat = SaveFormat.Bmp;
                break;
            default:
                saveFormat = SaveFormat.Jpeg;
                break;
        }
    }

    /// <summary>
    /// Gets the page count.
    /// </summary>
    /// <returns>
    /// The page count.
    /// </returns>
    protected override int ExportPages()
        => this.document.GetChildNodes<Page>().Count;

    /// <summary>
    /// Saves the page to the stream.
    /// </summary>
    /// <param name="pageNumber">The page number, starting with 1.</param>
    /// <param name="content">The content.</param>
    protected override void RenderPage(int pageNumber, Stream content)
    {
        // Page numbers start at 1 while PageIndex starts at 0, so page 1 renders with PageIndex 0.
        var options = new ImageSaveOptions(this.saveFormat)
        {
            PageIndex = pageNumber-1
        };
        // Each call writes exactly one page image into the caller's stream.
        this.document.Save(content, options);
    }
}
