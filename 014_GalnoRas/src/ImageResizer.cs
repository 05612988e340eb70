/// <summary>
/// Resizes an image document in place and changes its resolution, using the width, height and
/// resolution settings of ImageConvertOptions. ProcessDocument passes through any input that is not
/// an image conversion or not a FrameCountingImage. It then sends TIFF images to per-frame resizing
/// and other raster images to a single resize. Both paths share helpers: the resolution helpers
/// read an option of 96 dpi as "keep the source resolution", GetScale derives a proportional factor
/// when only one dimension is given, and the size helpers turn these into pixel counts. The input
/// document is always returned, changed or not.
/// </summary>
internal sealed class ImageResizer : ConversionHandler, IDocumentProcessor
{
    public ImageResizer()
    {
    }

    public IDocument ProcessDocument(IDocument input, GalnoRas.Conversion.Options.Convert.ConvertOptions options, System.Threading.CancellationToken token = default(System.Threading.CancellationToken))
    {
        GalnoRas.Conversion.Options.Convert.ImageConvertOptions imageConvertOptions = options as GalnoRas.Conversion.Options.Convert.ImageConvertOptions;
        if (imageConvertOptions == null)
        {
            return input;
        }
        FrameCountingImage image = input as FrameCountingImage;
        if (image == null)
        {
            return input;
        }
        // TIFF is tested first so each frame is handled on its own. The generic raster branch runs
        // only when the document is not a TiffImage.
        SelneNo.FileFormats.Tiff.TiffImage tiffImage = image.GetDocument() as SelneNo.FileFormats.Tiff.TiffImage;
        if (tiffImage != null)
        {
            ImageResizer.ResizeTiff(tiffImage, imageConvertOptions);
            return input;
        }
        SelneNo.RasterImage rasterImage = image.GetDocument() as SelneNo.RasterImage;
        if (rasterImage != null)
        {
            ImageResizer.ResizeRaster(rasterImage, imageConvertOptions);
        }
        // A document that is neither a TIFF nor a raster image is returned unchanged.
        return input;
    }

    private static void ResizeTiff(SelneNo.FileFormats.Tiff.TiffImage image, GalnoRas.Conversion.Options.Convert.ImageConvertOptions options)
    {
        // A width and height of zero mean no explicit size was requested.
        bool noTargetSize = options.Width == 0 && options.Height == 0;
        foreach (SelneNo.FileFormats.Tiff.TiffFrame frame in image.Frames)
        {
            // Skips a frame whose resolution is 1 dpi or less. That frame is left untouched and
            // later ones are still processed.
            if (frame.HorizontalResolution <= 1.0 || frame.VerticalResolution <= 1.0)
            {
                continue;
            }
            bool sameResolution = ImageResizer.HasSameResolution(frame, options);
            // Skips a frame that needs neither a new size nor a new resolution; later frames are
            // still processed.
            if (noTargetSize && sameResolution)
            {
                continue;
            }
            // Each frame gets its own scale and target size, computed from that frame's dimensions
            // and resolution.
            float scale = ImageResizer.GetScale(options, frame);
            // Width and height are computed before the frame's resolution is overwritten, because
            // the size helpers read the source resolution.
            int width = ImageResizer.GetTargetWidth(frame, options, scale);
            int height = ImageResizer.GetTargetHeight(frame, options, scale);
            // TIFF frames take the same target resolution the sizes were computed with, with no
            // 96 dpi fallback as in ResizeRaster.
            frame.HorizontalResolution = (double)ImageResizer.GetHorizontalResolution(frame.HorizontalResolution, options);
            frame.VerticalResolution = (double)ImageResizer.GetVerticalResolution(frame.VerticalResolution, options);
            frame.Resize(width, height, SelneNo.ResizeType.HighQualityResample);
        }
    }

    private static void ResizeRaster(SelneNo.RasterImage image, GalnoRas.Conversion.Options.Convert.ImageConvertOptions options)
    {
        bool noTargetSize = options.Width == 0 && options.Height == 0;
        bool sameResolution = ImageResizer.HasSameResolution(image, options);
        // Unlike the TIFF path, there is no skip for a resolution of 1 dpi or less. Such a source
        // counts as 96 dpi throughout the helpers.
        if (noTargetSize && sameResolution)
        {
            return;
        }
        float scale = ImageResizer.GetScale(options, image);
        int width = ImageResizer.GetTargetWidth(image, options, scale);
        int height = ImageResizer.GetTargetHeight(image, options, scale);
        int targetHorizontalResolution = ImageResizer.GetHorizontalResolution(image.HorizontalResolution, options);
        int targetVerticalResolution = ImageResizer.GetVerticalResolution(image.VerticalResolution, options);
        // A target resolution of 1 or less, which comes only from an option set that low, is
        // stored as 96 dpi.
        image.HorizontalResolution = (double)((targetHorizontalResolution > 1) ? targetHorizontalResolution : 96);
        image.VerticalResolution = (double)((targetVerticalResolution > 1) ? targetVerticalResolution : 96);
        SelneNo.ImageResizeSettings settings = new SelneNo.ImageResizeSettings
        {
            Mode = SelneNo.ResizeType.HighQualityResample,
            ColorCompareMethod = SelneNo.ColorCompareMethod.Euclidian,
            FilterType = SelneNo.ImageFilterType.SmallRectangular
        };
        image.Resize(width, height, settings);
    }

    private static bool HasSameResolution(SelneNo.RasterImage image, GalnoRas.Conversion.Options.Convert.ImageConvertOptions options)
    {
        int horizontalResolution = ImageResizer.GetHorizontalResolution(image.HorizontalResolution, options);
        int verticalResolution = ImageResizer.GetVerticalResolution(image.VerticalResolution, options);
        // Compares the target resolution with the source resolution, treating a source of 1 dpi or
        // less as 96. For example, an option of 96 on a 300 dpi source targets 300, which counts
        // as the same. An option of 150 on a 72 dpi source counts as different.
        return horizontalResolution == (int)((image.HorizontalResolution > 1.0) ? image.HorizontalResolution : 96.0) && verticalResolution == (int)((image.VerticalResolution > 1.0) ? image.VerticalResolution : 96.0);
    }

    private static int GetTargetHeight(SelneNo.RasterImage image, GalnoRas.Conversion.Options.Convert.ImageConvertOptions options, float scale)
    {
        int horizontalResolution = ImageResizer.GetHorizontalResolution(image.HorizontalResolution, options);
        int verticalResolution = ImageResizer.GetVerticalResolution(image.VerticalResolution, options);
        double sourceHorizontalResolution = (image.HorizontalResolution > 1.0) ? image.HorizontalResolution : 96.0;
        double sourceVerticalResolution = (image.VerticalResolution > 1.0) ? image.VerticalResolution : 96.0;
        // This branch handles a request for width only, where the height keeps the physical aspect
        // ratio. Example: a 1000x500 image at 100 dpi with Width 400 and a default 96 option (so
        // 100 dpi is kept) gives widthInches 10 and aspectRatio 0.5. The height is
        // round(400/100*0.5*100) = 200.
        if (options.Height == 0 && options.Width > 0)
        {
            double widthInches = (double)image.Width / sourceHorizontalResolution;
            double aspectRatio = (double)image.Height / sourceVerticalResolution / widthInches;
            return (int)global::System.Math.Round((double)options.Width / (double)horizontalResolution * aspectRatio * (double)verticalResolution);
        }
        // An explicit height is used as is, with no rescaling for resolution.
        if (options.Height != 0)
        {
            return options.Height;
        }
        // This is reached when there is no height and no positive width, so the height scales only
        // by the change in resolution. For example, 500 px at 72 dpi with a 144 dpi target becomes
        // 1000.
        return (int)global::System.Math.Round(image.Height * scale * verticalResolution / sourceVerticalResolution);
    }

    private static int GetTargetWidth(SelneNo.RasterImage image, GalnoRas.Conversion.Options.Convert.ImageConvertOptions options, float scale)
    {
        int horizontalResolution = ImageResizer.GetHorizontalResolution(image.HorizontalResolution, options);
        int verticalResolution = ImageResizer.GetVerticalResolution(image.VerticalResolution, options);
        double sourceHorizontalResolution = (image.HorizontalResolution > 1.0) ? image.HorizontalResolution : 96.0;
        double sourceVerticalResolution = (image.VerticalResolution > 1.0) ? image.VerticalResolution : 96.0;
        // This mirrors GetTargetHeight for a request for height only. Example: a 1000x500 image at
        // 100 dpi with Height 100 gives heightInches 5 and aspectRatio 2. The width is
        // round(100/100*2*100) = 200.
        if (options.Width == 0 && options.Height > 0)
        {
            double heightInches = (double)image.Height / sourceVerticalResolution;
            double aspectRatio = (double)image.Width / sourceHorizontalResolution / heightInches;
            return (int)global::System.Math.Round((double)options.Height / (double)verticalResolution * aspectRatio * (double)horizontalResolution);
        }
        if (options.Width != 0)
        {
            return options.Width;
        }
        // With no width requested, the width changes only by the ratio of the target resolution to
        // the source resolution.
        return (int)global::System.Math.Round(image.Width * scale * horizontalResolution / sourceHorizontalResolution);
    }

    private static int GetVerticalResolution(double sourceResolution, GalnoRas.Conversion.Options.Convert.ImageConvertOptions options)
    {
        int resolution = options.VerticalResolution;
        // An option of 96 means "keep the source resolution" whenever the source reports more than
        // 1 dpi. The source value is then truncated, so 300.5 becomes 300. Any other option, and
        // 96 on a source of 1 dpi or less, is returned as given.
        if (resolution == 96 && sourceResolution > 1.0)
        {
            resolution = (int)sourceResolution;
        }
        return resolution;
    }

    private static int GetHorizontalResolution(double sourceResolution, GalnoRas.Conversion.Options.Convert.ImageConvertOptions options)
    {
        int resolution = options.HorizontalResolution;
        // This follows the same rule as GetVerticalResolution, applied to the horizontal option.
        if (resolution == 96 && sourceResolution > 1.0)
        {
            resolution = (int)sourceResolution;
        }
        return resolution;
    }

    private static float GetScale(GalnoRas.Conversion.Options.Convert.ImageConvertOptions options, SelneNo.RasterImage image)
    {
        float scale = 1f;
        // With no size requested the scale stays 1.
        if (options.Width == 0 && options.Height == 0)
        {
            return scale;
        }
        // When only the height is given, the scale is Height divided by the image height, for
        // example 250 / 1000 = 0.25. An image dimension of zero leaves the scale at 1.
        if (options.Width == 0 && image.Height != 0)
        {
            scale = (float)options.Height / (float)image.Height;
        }
        // When both width and height are given, neither branch runs and the scale stays 1. The
        // size helpers ignore the scale in that case because they return the explicit values.
        if (options.Height == 0 && image.Width != 0)
        {
            scale = (float)options.Width / (float)image.Width;
        }
        return scale;
    }
}
