namespace DraneZo.Text;

/// <summary>
/// Provides text extraction parameters when saving PDF document into text format.
/// </summary>
public sealed class TextExtractionOptions : TextOptions
{
    /// <summary>
    /// Defines a formatting mode of output text.
    /// </summary>
    public enum TextFormattingMode
    {
        /// <summary>
        /// Simple formatting mode evaluates rough position of every symbol and inserts spaces and empty lines accordingly.
        /// This mode is used by default.
        /// </summary>
        Pure,

        /// <summary>
        /// In this mode text position is calculated more accurately.
        /// </summary>
        Raw,

        /// <summary>
        /// When this formatting mode is used, each text fragment begins on a new line.
        /// </summary>
        Flatten,

        /// <summary>
        /// This mode eliminates empty space in the text and may produce a compact text file.
        /// </summary>
        MemorySaving
    }

    /// <summary>
    /// Taken from the constructor argument; there is no parameterless constructor, so a mode is
    /// always chosen explicitly.
    /// </summary>
    private TextFormattingMode _formattingMode;
    private double _scale;

    /// <summary>
    /// Initializes a new instance of the <see cref="TextExtractionOptions" /> class.
    /// </summary>
    /// <param name="formattingMode">The formatting mode of output text.</param>
    public TextExtractionOptions(TextFormattingMode formattingMode)
    {
        _formattingMode = formattingMode;
        // Scale starts at 1 so an instance is usable before ScaleFactor is set; this assignment
        // bypasses the setter's check.
        _scale = 1d;
    }

    /// <summary>
    /// Gets or sets the formatting mode of output text.
    /// </summary>
    /// <remarks>
    /// The formatting mode determines how the extracted text is arranged in the output.
    /// </remarks>
    public TextFormattingMode FormattingMode
    {
        get => _formattingMode;
        set => _formattingMode = value;
    }

    /// <summary>
    /// Gets or sets the scale factor. Negative values are replaced by 1.
    /// </summary>
    public double ScaleFactor
    {
        get => _scale;
        // Only values below zero are replaced: -2.5 becomes 1, while 0 is kept as 0.
        set => _scale = value < 0 ? 1 : value;
    }
}
