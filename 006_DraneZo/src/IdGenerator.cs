internal sealed partial class IdGenerator
{
    /// <summary>
    /// Numbering starts at 1 and is kept per instance, so names repeat across generators and the
    /// counter is not thread-safe.
    /// </summary>
    private int counter = 1;
    public IdGenerator()
    {
    }
    internal string NextId()
    {
        string text = "output_image_";
        int current = counter;
        counter = current + 1;
        // Pads to four digits, e.g. output_image_0001; beyond 9999 the name simply grows longer.
        return text + current.ToString("0000");
    }
    public ImageFormat5 ResolveFormat(byte[] data, DetectionMode type)
    {
        switch (type)
        {
            case DetectionMode.Base64:
                return ImageFormat5.Base64;
            case DetectionMode.Base64Base64:
                return ImageFormat5.Base64Base64;
            case DetectionMode.Byte:
                switch (ImageUtilities.DetectFormat(data))
                {
                    case ImageKind2.Jpeg:
                        return ImageFormat5.Jpeg;
                    case ImageKind2.Png:
                        return ImageFormat5.Png;
                    case ImageKind2.Svg:
                        return ImageFormat5.Svg;
                    case ImageKind2.Tiff:
                        return ImageFormat5.Tiff;
                    case ImageKind2.Webp:
                        return ImageFormat5.Webp;
                    default:
                        break;
                }
                break;
        }
        // Unrecognised modes and byte data of an undetected format both end up here.
        throw new System.InvalidOperationException("Can not classify.");
    }
    public string GenerateFileName(byte[] data, DetectionMode type, out ImageFormat5 format)
    {
        format = ResolveFormat(data, type);
        // The format is resolved first, so a failure does not consume an id.
        return NextId() + MessageCatalog.GetStatusLabel(format);
    }
}
