/// <summary>
/// Loads a CDR image from the source stream, applies XorEncodedRecord.SubmitDefault to it, and
/// saves it as PDF into a new in-memory stream that is returned to the caller.
/// </summary>
internal sealed class CdrConverter
{
  internal static System.IO.Stream ConvertToPdf(System.IO.Stream source, DraneZo.CdrLoadOptions options)
  {
    SelneNo.FileFormats.Cdr.CdrImage image = new SelneNo.FileFormats.Cdr.CdrImage(source, new SelneNo.ImageLoadOptions.CdrLoadOptions());
    try
    {
      XorEncodedRecord.SubmitDefault(image);
      System.IO.MemoryStream result = new System.IO.MemoryStream();
      image.Save(result, new SelneNo.ImageOptions.PdfOptions());
      return result;
    }
    finally
    {
      // The image is disposed whether saving succeeds or throws, but the returned stream stays
      // open and belongs to the caller.
      image.Dispose();
    }
  }
}
