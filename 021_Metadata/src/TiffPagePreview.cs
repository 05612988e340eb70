/*
 * Renders single frames of a TIFF image as preview pages. ExportPages reports one page per frame,
 * and RenderPage saves the requested frame into the output stream. Because the library's Cache
 * settings are global, RenderPage applies the options' cache settings only while it renders and
 * then puts the earlier values back.
 */
using System.IO;
using SelneNo;
using SelneNo.FileFormats.Tiff;
using GalnoRas.Metadata.Options;

internal sealed class TiffPagePreview : PreviewImageWriter
{
    private readonly TiffImage _image;

    public TiffPagePreview(PreviewOptions options, TiffImage image) : base(options, image)
    {
        _image = image;
    }

    protected override int ExportPages()
    {
        return _image.Frames.Length;
    }

    protected override void RenderPage(int pageNumber, Stream stream)
    {
        // Saves the global cache settings so that the finally block can restore them even if
        // rendering throws.
        var cacheType = Cache.CacheType;
        var cacheFolder = Cache.CacheFolder;
        var maxDiskSpace = Cache.MaxDiskSpaceForCache;
        var maxMemory = Cache.MaxMemoryForCache;

        try
        {
            Cache.CacheType = CacheType.Auto;
            Cache.CacheFolder = GetOptions().CacheFolder;
            Cache.MaxDiskSpaceForCache = GetOptions().MaxDiskSpaceForCache;
            Cache.MaxMemoryForCache = GetOptions().MaxMemoryForCache;

            using (var imageOptions = CreateImageOptions())
            {
                var activeFrame = _image.ActiveFrame;
                try
                {
                    // Page numbers start at 1, so page 1 selects frame 0. The active frame is
                    // restored afterwards so the image is left as the caller set it.
                    _image.ActiveFrame = _image.Frames[pageNumber - 1];
                    _image.Save(stream, imageOptions);
                }
                finally
                {
                    _image.ActiveFrame = activeFrame;
                }
                // Resizing runs on the written stream after the active frame has been restored and
                // while imageOptions is still undisposed.
                ResizeImage(stream);
            }
        }
        finally
        {
            Cache.CacheType = cacheType;
            Cache.CacheFolder = cacheFolder;
            Cache.MaxDiskSpaceForCache = maxDiskSpace;
            Cache.MaxMemoryForCache = maxMemory;
        }
    }
}
