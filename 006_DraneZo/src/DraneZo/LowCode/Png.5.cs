using DraneZo.Devices;

namespace DraneZo.LowCode;

/// <summary>
/// Provides pdf to png converting functionality.
/// </summary>
public sealed class Png : PdfToImage
{
    /// <summary>
    /// Extension of png image.
    /// </summary>
    internal override string GetOutputExtension() => ".png";

    /// <summary>
    /// Prepares the document for the png conversion.
    /// </summary>
    internal override void PrepareDocument(Document document)
    {
        // Replaces the base cache entry; the base PrepareDocument is not called.
        document.SetCacheEntry(CacheEntry.PdfToPng);
    }
}
