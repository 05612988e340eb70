using SelneNo.FileFormats.Bmp;

/// <summary>
/// Translates <see cref="BitmapInfoHeader" /> object to internal structure.
/// </summary>
internal sealed class BmpHeaderMapper
{
    //ncrunch: no coverage start
    /// <summary>
    /// Converts <see cref="BitmapInfoHeader" /> to internal structure.
    /// </summary>
    public GalnoRas.Metadata.Formats.Image.BmpHeaderPackage MapBmpHeader(BitmapInfoHeader header)
    {
        var result = new GalnoRas.Metadata.Formats.Image.BmpHeaderPackage();
        // Only these five header values are carried over. Other header fields are not copied into
        // the package.
        result.SetHeaderSize(header.HeaderSize);
        result.SetBitsPerPixel(header.BitsPerPixel);
        result.SetImageSize(header.BitmapImageSize);
        result.SetPlanes(header.BitmapPlanes);
        result.SetColorsImportant(header.BitmapColorsImportant);
        return result;
    }
    //ncrunch: no coverage end
}
