using DraneZo.Text;

namespace DraneZo.Devices;

/// <summary>
/// Writes a page's text, not an image, as encoded bytes to the stream.
/// </summary>
public sealed class TextDevice : PageDevice
{
    private TextExtractionOptions extractionOptions;

    private System.Text.Encoding encoding;

    /// <summary>
    /// Initializes a new instance of the <see cref="TextDevice"/> class.
    /// </summary>
    /// <param name="extractionOptions">The extraction options.</param>
    public TextDevice(TextExtractionOptions extractionOptions)
    {
        // The default encoding is Encoding.Unicode, which is UTF-16 little-endian.
        Init(
            extractionOptions,
            System.Text.Encoding.Unicode);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="TextDevice"/> class.
    /// </summary>
    public TextDevice()
    {
        // Pure formatting mode and UTF-16 are used when nothing is passed.
        Init(
            new TextExtractionOptions(TextExtractionOptions.TextFormattingMode.Pure),
            System.Text.Encoding.Unicode);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="TextDevice"/> class.
    /// </summary>
    /// <param name="encoding">The encoding.</param>
    public TextDevice(System.Text.Encoding encoding)
    {
        Init(
            new TextExtractionOptions(TextExtractionOptions.TextFormattingMode.Pure),
            encoding);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="TextDevice"/> class.
    /// </summary>
    /// <param name="extractionOptions">The extraction options.</param>
    /// <param name="encoding">The encoding.</param>
    public TextDevice(TextExtractionOptions extractionOptions, System.Text.Encoding encoding)
    {
        Init(
            extractionOptions,
            encoding);
    }

    /// <summary>
    /// Nothing is checked here. A null encoding throws only when Process calls GetBytes.
    /// </summary>
    private void Init(TextExtractionOptions extractionOptions, System.Text.Encoding encoding)
    {
        this.extractionOptions = extractionOptions;
        this.encoding = encoding;
    }

    /// <summary>
    /// Gets or sets the extraction options.
    /// </summary>
    /// <value>The extraction options.</value>
    public TextExtractionOptions ExtractionOptions
    {
        get { return extractionOptions; }
        set { extractionOptions = value; }
    }

    /// <summary>
    /// Gets or sets the encoding.
    /// </summary>
    /// <value>The encoding.</value>
    public System.Text.Encoding Encoding
    {
        get { return encoding; }
        set { encoding = value; }
    }

    /// <summary>
    /// Extracts the text from a PDF page.
    /// </summary>
    /// <param name="page">The PDF page.</param>
    /// <param name="output">The output stream.</param>
    public override void Process(DraneZo.Page page, System.IO.Stream output)
    {
        if (page == null)
            throw new System.NullReferenceException(ResourceStrings.GetString(1336324988));
        // A new absorber is made for each call, so text never carries over between pages.
        var textAbsorber = new TextAbsorber(extractionOptions);
        textAbsorber.Visit(page);
        // GetBytes adds no byte-order mark, so a reader must be told the encoding. Bytes go at the
        // stream's current position, and the stream stays open.
        byte[] bytes = encoding.GetBytes(textAbsorber.Text);
        output.Write(bytes, 0, bytes.Length);
    }
}
