namespace DraneZo.LowCode
{
    /// <summary>
    /// Converts a PDF document in JPEG format.
    /// </summary>
    public sealed class Jpeg : PdfToImage
    {
        internal override string GetFileExtension()
        {
            return ".jpg";
        }

        internal override void SetDocumentOptimizeOptions(Document document)
        {
            document.SetOptimizeResources(DocumentFlags.Jpeg);
        }
    }
}
