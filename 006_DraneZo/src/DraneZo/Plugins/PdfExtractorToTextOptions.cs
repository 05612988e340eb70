namespace DraneZo.Plugins
{
  /// <summary>
  /// Defines the mode for extracting text from a PDF document.
  /// </summary>
  public sealed class PdfExtractorToTextOptions : PdfExtractorOptions
  {
    /// <summary>
    /// Enumerates the different modes for extracting text from a PDF.
    /// </summary>
    public enum TextFormattingMode
    {
      /// <summary>
      /// Represents a text extraction that preserves the original formatting and structure of the text in the PDF.
      /// </summary>
      Pure,

      /// <summary>
      /// Indicates a raw text extraction mode, which retrieves the text from the PDF without modification.
      /// </summary>
      Raw,

      /// <summary>
      /// Represents a mode for text extraction where the output is plain text, stripped of any formatting.
      /// </summary>
      Plain
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="PdfExtractorToTextOptions"/> class.
    /// </summary>
    public PdfExtractorToTextOptions(TextFormattingMode formattingMode)
    {
      // The formatting mode is fixed at construction; the property has no setter.
      FormattingMode = formattingMode;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="PdfExtractorToTextOptions"/> class.
    /// </summary>
    public PdfExtractorToTextOptions()
    {
      // The parameterless constructor defaults to Raw, not to the first enum member (Pure).
      // Reordering the enum therefore does not change this default.
      FormattingMode = TextFormattingMode.Raw;
    }

    /// <summary>
    /// Gets the name of the operation.
    /// </summary>
    public override string OperationName { get { return "extract_text"; } }

    /// <summary>
    /// Gets the mode of text extraction currently set for this instance.
    /// </summary>
    public TextFormattingMode FormattingMode { get; }
  }
}
