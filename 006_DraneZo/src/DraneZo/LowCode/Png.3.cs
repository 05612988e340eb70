/*
 * PNG converter that supplies the ".png" extension and replaces the base document hint with
 * anonymize_fontnames.
 */
using DraneZo.Facades;

namespace DraneZo.LowCode
{
    public sealed class Png : PdfToImage
    {
        internal override string GetFileExtension()
        {
            return ".png";
        }
        internal override void ConfigureDocument(Document inputDocument)
        {
            inputDocument.setConvertHints(ProcessingLevel.anonymize_fontnames);
        }
    }
}
