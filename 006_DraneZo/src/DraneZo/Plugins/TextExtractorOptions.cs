namespace DraneZo.Plugins
{
  /// <summary>
  /// Represents options plugin for extracting text from PDF.
  /// </summary>
  public sealed class TextExtractorOptions : PdfExtractorOptions
  {
    /// <summary>
    /// Set only by the constructors and never changed afterwards.
    /// </summary>
    private TextFormattingMode formattingMode;

    /// <summary>
    /// Represents text formatting modes used in method.
    /// </summary>
    /// <seealso cref="DraneZo.Text.TextExtractionOptions"/>
    public enum TextFormattingMode
    {
      /// <summary>
      /// Extract text in a pure mode, helps to preserve the original structure while extraction, 
      /// but may increase (or reduce) extraction time, so it is not recommended to use in text search tasks.
      /// </summary>
      Pure,

      /// <summary>
      /// Your PDF file is assumed to be a table 
      /// and the tool can extract the text in table form.
      /// </summary>
      Raw,

      /// <summary>
      /// Extract text in a plain mode.
      /// </summary>
      Plain,
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="TextExtractorOptions"/> class with specific 
    /// formatting mode.
    /// </summary>
    /// <param name="formattingMode">Extraction mode.</param>
    public TextExtractorOptions(TextFormattingMode formattingMode)
    {
      this.formattingMode = formattingMode;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="TextExtractorOptions"/> class with default 
    /// formatting mode.
    /// </summary>
    public TextExtractorOptions()
    {
      // The default is Raw, not Pure, which is the first enum member and
      // default(TextFormattingMode).
      formattingMode = TextFormattingMode.Raw;
    }

    /// <summary>
    /// Gets operation name.
    /// </summary>
    /// <value>OperationName.ExtractText</value>
    public override string OperationName
    {
      get
      {
        return "PdfExtractor.ExtractText";
      }
    }

    /// <summary>
    /// Gets formatting mode used for extraction.
    /// </summary>
    /// <value>Extraction mode.</value>
    public TextFormattingMode FormattingMode
    {
      get
      {
        return formattingMode;
      }
    }
  }
}
