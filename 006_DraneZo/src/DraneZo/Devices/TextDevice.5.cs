using System;
using System.IO;
using System.Text;
using DraneZo.Text;

namespace DraneZo.Devices;

/// <summary>
/// Converts page to text.
/// </summary>
public sealed class TextDevice : PageDevice
{
    #region Constructors

    /// <summary>
    /// Creates instance of the <see cref="TextDevice"/> class with specified parameters.
    /// </summary>
    /// <param name="extractionOptions">Text extraction options.</param>
    public TextDevice(TextExtractionOptions extractionOptions)
    {
        // Encoding.Unicode is UTF-16 little-endian, and it is the default for the constructors
        // that take no encoding.
        Init(extractionOptions, Encoding.Unicode);
    }

    /// <summary>
    /// Create instance of the <see cref="TextDevice"/> class.
    /// </summary>
    public TextDevice()
    {
        // Pure is the default formatting mode.
        Init(new TextExtractionOptions(TextExtractionOptions.TextFormattingMode.Pure), Encoding.Unicode);
    }

    /// <summary>
    /// Create instance of the <see cref="TextDevice"/> class with specified encoding.
    /// </summary>
    /// <param name="encoding"><see cref="Encoding"/> of the output text.</param>
    public TextDevice(Encoding encoding)
    {
        Init(new TextExtractionOptions(TextExtractionOptions.TextFormattingMode.Pure), encoding);
    }

    /// <summary>
    /// Creates instance of the <see cref="TextDevice"/> class with specified parameters.
    /// </summary>
    /// <param name="extractionOptions">Text extraction options.</param>
    /// <param name="encoding"><see cref="Encoding"/> of the output text.</param>
    public TextDevice(TextExtractionOptions extractionOptions, Encoding encoding)
    {
        Init(extractionOptions, encoding);
    }

    #endregion

    #region Fields

    private TextExtractionOptions _extractionOptions;
    private Encoding _encoding;

    #endregion

    #region Initialize
    private void Init(TextExtractionOptions extractionOptions, Encoding encoding)
    {
        _extractionOptions = extractionOptions;
        _encoding = encoding;
    }
    #endregion

    #region Properties

    /// <summary>
    /// Gets or sets text extraction options.
    /// </summary>
    public TextExtractionOptions ExtractionOptions { get => _extractionOptions; set => _extractionOptions = value; }

    /// <summary>
    /// Gets or sets <see cref="Encoding"/> for the output text.
    /// </summary>
    public Encoding Encoding { get => _encoding; set => _encoding = value; }

    #endregion

    #region Methods

    /// <summary>
    /// Converts page to text.
    /// </summary>
    /// <param name="page">A page for conversion.</param>
    /// <param name="output">Stream that receives output.</param>
    public override void Process(Page page, Stream output)
    {
        // A null page throws NullReferenceException before any extraction takes place.
        if (page == null)
            throw new NullReferenceException(StringTable2.GetString2(-1500131856));

        var extractor = new TextAbsorber(_extractionOptions);
        extractor.Visit(page);
        // GetBytes emits no byte order mark, so the output has none whatever the encoding. A null
        // encoding fails here.
        var bytes = _encoding.GetBytes(extractor.Text);
        // Bytes are written at the stream's current position. The stream is neither flushed nor
        // closed here.
        output.Write(bytes, 0, bytes.Length);
    }

    #endregion
}
