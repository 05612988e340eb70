namespace DraneZo.LowCode
{
    /// <summary>
    /// Converts a PDF document in JPEG format.
    /// </summary>
    public sealed class Jpeg : PdfToImage
    {
        internal override string GetFileExtension()
        {
            // Returns a fixed tag rather than a dotted extension such as ".jpg".
            return "PDF2JPG";
        }

        internal override void SetDocumentOptimizeOptions(Document document)
        {
            document.SetOptimizeResources(DocumentFlags.Jpeg);
        }
    }
}
