using System.IO;
using SelneNo;
using SelneNo.FileFormats.Wmf;
using SelneNo.ImageOptions;
using GalnoRas.Metadata.Options;

using REmfImage = SelneNo.FileFormats.Emf.EmfImage;
using RImage = SelneNo.Image;

/// <summary>
/// Renders a single image as a one-page preview.
/// </summary>
internal class PreviewImageWriter : PagePreviewer
{
    private readonly RImage _image;

    public PreviewImageWriter(PreviewOptions options, RImage image) : base(options)
    {
        this._image = image;
    }

    protected override int ExportPages => 1;

    protected override void RenderPage(int pageNumber, Stream stream)
    {
        //Store cache settings as they are updated subsequently by SelneNo
        var cacheType = SelneNo.Cache.CacheType;
        // SelneNo cache settings are static and process-wide. The current values are saved
        // here so they can be put back once this render finishes.
        var cacheFolder = SelneNo.Cache.CacheFolder;
        var maxDiskCacheSpace = SelneNo.Cache.MaxDiskSpaceForCache;
        var maxMemoryCacheSpace = SelneNo.Cache.MaxMemoryForCache;

        try
        {
        // The cache type is forced to Auto for the duration of this render.
        SelneNo.Cache.CacheType = SelneNo.CacheType.Auto;

        //Set cache settings specified by user
        SelneNo.Cache.CacheFolder = GetOptions().CacheFolder;
        SelneNo.Cache.MaxDiskSpaceForCache = GetOptions().MaxDiskSpaceForCache;
        SelneNo.Cache.MaxMemoryForCache = GetOptions().MaxMemoryForCache;

        using (var options = CreateImageOptions())
        {
            if (_image is WmfImage)
            {
                // WMF and EMF images are vector images. They are rasterized onto a transparent
                // background at the image's own size unless the preview options give dimensions.
                options.VectorRasterizationOptions =
                    new WmfRasterizationOptions
                    {
                        BackgroundColor = Color.Transparent,
                        PageWidth = _image.Width,
                        PageHeight = _image.Height
                    };
            }
            else if (_image is REmfImage)
            {
                options.VectorRasterizationOptions =
                    new EmfRasterizationOptions
                    {
                        BackgroundColor = Color.Transparent,
                        PageWidth = _image.Width,
                        PageHeight = _image.Height
                    };
            }

            //Resize new page if specified by user
            if (options.VectorRasterizationOptions != null && HasDimensions())
            {
                // For vector images, the requested size is applied during rasterization rather
                // than by scaling afterwards.
                options.VectorRasterizationOptions.PageWidth = GetOptions().Width;
                options.VectorRasterizationOptions.PageHeight = GetOptions().Height;
            }

            // Raster images are saved at their own size and then scaled by ResizeImage below.
            _image.Save(stream, options);

            //Resize the image stream if scale has not been applied as vector rasterization options
            if (options.VectorRasterizationOptions == null)
                ResizeImage(stream);
        }

        }
        finally
        {
        //Restore cache settings
        SelneNo.Cache.CacheType = cacheType;
        SelneNo.Cache.CacheFolder = cacheFolder;
        SelneNo.Cache.MaxDiskSpaceForCache = maxDiskCacheSpace;
        SelneNo.Cache.MaxMemoryForCache = maxMemoryCacheSpace;
        }
    }

    protected ImageOptionsBase CreateImageOptions()
    {
        switch (GetOptions().PreviewFormat)
        {
            case PreviewOptions.PreviewFormats.PNG: return new PngOptions();
            case PreviewOptions.PreviewFormats.BMP: return new BmpOptions();
            // Any preview format other than PNG or BMP yields JPEG.
            default: return new JpegOptions();
        }
    }
}
