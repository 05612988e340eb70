/*
 * TIFF exporter built on PdfToImage: uses the "Tiff" extension and requests image-access
 * validation on the document.
 */
using DraneZo.Devices;

namespace DraneZo.LowCode;

/// <summary>
/// TIFF image exporter
/// </summary>
public sealed class Tiff : PdfToImage
{
    internal override string GetOutputExtension() => "Tiff";

    internal override void Device(Document document)
    {
        document.GetValidationService(CacheEntry.DocImageAccessPrivilege);
    }
}
