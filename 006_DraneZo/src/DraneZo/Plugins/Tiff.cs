using System;
using Pdf = DraneZo;

namespace DraneZo.Plugins
{
  /// <summary>
  /// Class for converting PDF to TIFF.
  /// </summary>
  public sealed class Tiff : PdfToImage
  {
    internal override void ApplyOutputFormat(Document document)
    {
      document.gxnh(DocumentFormatKind.Tiff);
    }
    /// <summary>
    /// Returns the same text as TiffOptions.OperationName.
    /// </summary>
    internal override string __nb9f26ac9aca929636dec9458()
    {
      return "Tiff.Convert";
    }
  }
}
