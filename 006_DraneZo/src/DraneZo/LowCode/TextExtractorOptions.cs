namespace DraneZo.LowCode;

/// <summary>
/// Represents the  text extractor options.
/// </summary>
public sealed class TextExtractorOptions : PdfExtractorOptions
{
    /// <summary>
    /// Defines the formatting mode of the extracted text.
    /// </summary>
    public enum TextFormattingMode
    {
        /// <summary>
        /// The constructor without arguments uses Raw, not the first member Pure.
        /// </summary>
        Pure,

        Raw,

        Plain
    }

    private readonly TextFormattingMode _formattingMode;

    /// <summary>
    /// Initializes a new instance of the <see cref="TextExtractorOptions"/> class with the specified detailed mode for text extraction.
    /// </summary>
    /// <param name="formattingMode">Detailed text extraction mode.</param>
    public TextExtractorOptions(TextFormattingMode formattingMode)
    {
        _formattingMode = formattingMode;
    }

    /// <summary>
    /// Text extractor options.
    /// </summary>
    public TextExtractorOptions()
    {
        // Raw is the default mode for the constructor without arguments.
        _formattingMode = TextFormattingMode.Raw;
    }

    ///<inheritdoc />
    public override string OperationName => nameof(Operation.ExtractText);

    /// <summary>
    /// Gets detailed mode for text extraction.
    /// </summary>
    public TextFormattingMode FormattingMode => _formattingMode;
}
