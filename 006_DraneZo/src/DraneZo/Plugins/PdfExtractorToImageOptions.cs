namespace DraneZo.Plugins
{
  /// <summary>
  /// Defines the options for extracting images from a PDF document.
  /// </summary>
  public sealed class PdfExtractorToImageOptions : PdfExtractorOptions
  {
    /// <summary>
    /// Enumerates the different modes for extracting images from a PDF.
    /// </summary>
    public enum ImageExtractionMode
    {
      /// <summary>
      /// Specifies that no specific extraction mode is applied.
      /// </summary>
      None
    }

    /// <summary>
    /// Gets the name of the operation.
    /// </summary>
    public override string OperationName { get { return "extract_images"; } }

    /// <summary>
    /// Gets the mode of image extraction currently set for this instance.
    /// </summary>
    public ImageExtractionMode ExtractionMode => ImageExtractionMode.None;
  }
}
