namespace DraneZo.LowCode;

/// <summary>
/// Text extractor options
/// </summary>
public sealed class TextExtractorOptions : PdfExtractorOptions
{
    /// <summary>
    /// Specifies Text formatting mode
    /// </summary>
    public enum TextFormattingMode
    {
        /// <summary>
        /// Pure
        /// </summary>
        Pure,
        /// <summary>
        /// Raw
        /// </summary>
        Raw,
        /// <summary>
        /// Plain
        /// </summary>
        Plain
    }

    /// <summary>
    /// Fixed at construction; there is no setter.
    /// </summary>
    private TextFormattingMode _formattingMode;

    /// <summary>
    /// Text extractor options constructor
    /// </summary>
    /// <param name="formattingMode">Text formatting mode</param>
    public TextExtractorOptions(TextFormattingMode formattingMode)
    {
        // The value is stored as given, without a range check.
        _formattingMode = formattingMode;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="TextExtractorOptions"/> class with
    /// <see cref="TextFormattingMode.Raw"/> as <see cref="TextFormattingMode"/> value.
    /// </summary>
    public TextExtractorOptions()
    {
        _formattingMode = TextFormattingMode.Raw;
    }

    /// <inheritdoc/>
    public override string OperationName => "ExtractText";

    /// <summary>
    /// Gets the formatting mode for text extraction
    /// </summary>
    public TextFormattingMode FormattingMode { get => _formattingMode; }
}
