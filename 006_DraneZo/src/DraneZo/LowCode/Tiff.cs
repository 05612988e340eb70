/*
 * Supplies the TIFF pieces of image export: the operation name used as the file extension, and the
 * output document's processing format.
 */
using System.Drawing.Printing;

namespace DraneZo.LowCode;

#pragma warning disable CS1591
public sealed class Tiff : PdfToImage
{
    internal override string GetFileExtension()
    {
        return nameof(Operation.ExportTiff);
    }

    internal override void ConfigureDocument(Document docOut)
    {
        docOut.SetOutputFormat(ProcessingFlags.Tiff);
    }
}
#pragma warning restore CS1591
