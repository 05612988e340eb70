/// <summary>
/// Renders a PSD image as a one-page preview in PNG, BMP or JPEG. RenderPage swaps the static
/// Aspose.PSD cache settings for the ones in the preview options, saves the image to the stream and
/// resizes it. It then puts the earlier settings back.
/// </summary>
internal sealed class PsdPreviewWriter : PagePreviewer
{
    private readonly Aspose.PSD.Image image;

    public PsdPreviewWriter(GalnoRas.Metadata.Options.PreviewOptions options, Aspose.PSD.Image image)
        : base(options)
    {
        this.image = image;
    }

    protected override int ExportPages()
    {
        return 1;
    }

    protected override void RenderPage(int pageNumber, System.IO.Stream stream)
    {
        // The cache settings are static and shared by the whole process, so the current values are
        // saved here to be restored afterwards.
        Aspose.PSD.CacheType cacheType = Aspose.PSD.Cache.CacheType;
        string cacheFolder = Aspose.PSD.Cache.CacheFolder;
        int maxDiskSpace = Aspose.PSD.Cache.MaxDiskSpaceForCache;
        int maxMemory = Aspose.PSD.Cache.MaxMemoryForCache;
        // The cache type is set to the enum's default value rather than taken from the options.
        Aspose.PSD.Cache.CacheType = default(Aspose.PSD.CacheType);
        Aspose.PSD.Cache.CacheFolder = GetOptions().CacheFolder;
        Aspose.PSD.Cache.MaxDiskSpaceForCache = GetOptions().MaxDiskSpaceForCache;
        Aspose.PSD.Cache.MaxMemoryForCache = GetOptions().MaxMemoryForCache;
        try
        {
            using (Aspose.PSD.ImageOptionsBase saveOptions = CreateSaveOptions())
            {
                image.Save(stream, saveOptions);
                ResizeImage(stream);
            }
        }
        finally
        {
            // Restoring in finally means a failed save or resize still leaves the earlier cache
            // settings in place.
            Aspose.PSD.Cache.CacheType = cacheType;
            Aspose.PSD.Cache.CacheFolder = cacheFolder;
            Aspose.PSD.Cache.MaxDiskSpaceForCache = maxDiskSpace;
            Aspose.PSD.Cache.MaxMemoryForCache = maxMemory;
        }
    }

    protected Aspose.PSD.ImageOptionsBase CreateSaveOptions()
    {
        switch (GetOptions().PreviewFormat)
        {
            case GalnoRas.Metadata.Options.PreviewOptions.PreviewFormats.PNG:
                return new Aspose.PSD.ImageOptions.PngOptions();
            case GalnoRas.Metadata.Options.PreviewOptions.PreviewFormats.BMP:
                return new Aspose.PSD.ImageOptions.BmpOptions();
            // Any preview format other than PNG or BMP yields JPEG.
            default:
                return new Aspose.PSD.ImageOptions.JpegOptions();
        }
    }
}
