internal sealed partial class FileFormatInfo2
{
    private GalnoRas.Watermark.Internal.FileFormat format;

    private bool detected;

    private bool supported;

    /// <summary>
    /// Shared instance for an unknown format, built with detected set to false.
    /// </summary>
    public static readonly FileFormatInfo2 Default = new FileFormatInfo2(GalnoRas.Watermark.Internal.FileFormat.Undefined, detected: false);

    public FileFormatInfo2(GalnoRas.Watermark.Internal.FileFormat fileFormat, bool detected)
    {
        // Ooxml is stored as Undefined, so callers never see Ooxml as the format.
        GalnoRas.Watermark.Internal.FileFormat effectiveFormat = ((fileFormat != GalnoRas.Watermark.Internal.FileFormat.Ooxml) ? fileFormat : GalnoRas.Watermark.Internal.FileFormat.Undefined);
        SetFormat(effectiveFormat);
        SetDetected(detected);

        // Supported is computed from the incoming fileFormat, not the stored one, by enum order
        // from Doc through SlideShow inclusive. Reordering the enum members changes this result.
        SetSupported(fileFormat >= GalnoRas.Watermark.Internal.FileFormat.Doc && fileFormat <= GalnoRas.Watermark.Internal.FileFormat.SlideShow);
    }
}
