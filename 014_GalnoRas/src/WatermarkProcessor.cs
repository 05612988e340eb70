/// <summary>
/// Draws a text or image watermark onto a raster image document as a processing step.
/// ProcessDocument passes through any input that is not a FrameCountingImage over a RasterImage
/// with watermark-capable options. It then chooses the text or image path from the watermark's
/// type. Both paths can auto-align the watermark along the image diagonal, writing the computed
/// angle and position back into the options. They then rotate and fade the watermark bytes and draw
/// them on every TIFF frame or on the single image. ApplyWatermark either draws on top or, for
/// background watermarks, places the watermark behind the image's non-white pixels.
/// </summary>
internal sealed class WatermarkProcessor : ConversionHandler, IDocumentProcessor
{
    public WatermarkProcessor()
    {
    }

    public IDocument ProcessDocument(IDocument input, GalnoRas.Conversion.Options.Convert.ConvertOptions options, System.Threading.CancellationToken token = default(System.Threading.CancellationToken))
    {
        FrameCountingImage image = input as FrameCountingImage;
        GalnoRas.Conversion.Options.Convert.IWatermarkedConvertOptions watermarkedConvertOptions = options as GalnoRas.Conversion.Options.Convert.IWatermarkedConvertOptions;
        if (image == null || watermarkedConvertOptions == null)
        {
            return input;
        }
        // Documents that are not raster images are returned untouched.
        if (!(image.GetDocument() is SelneNo.RasterImage))
        {
            return input;
        }
        GalnoRas.Conversion.Options.Convert.WatermarkTextOptions watermarkTextOptions = watermarkedConvertOptions.Watermark as GalnoRas.Conversion.Options.Convert.WatermarkTextOptions;
        if (watermarkTextOptions != null)
        {
            return WatermarkProcessor.ApplyTextWatermark(image, watermarkTextOptions);
        }
        GalnoRas.Conversion.Options.Convert.WatermarkImageOptions watermarkImageOptions = watermarkedConvertOptions.Watermark as GalnoRas.Conversion.Options.Convert.WatermarkImageOptions;
        if (watermarkImageOptions != null)
        {
            return WatermarkProcessor.ApplyImageWatermark(image, watermarkImageOptions);
        }
        // A watermark of neither type, including a null one, leaves the input unchanged.
        return input;
    }

    private static IDocument ApplyTextWatermark(FrameCountingImage image, GalnoRas.Conversion.Options.Convert.WatermarkTextOptions options)
    {
        SelneNo.RasterImage rasterImage = image.GetDocument() as SelneNo.RasterImage;
        if (options.AutoAlign)
        {
            // The text is split on Environment.NewLine so each line is measured separately. Text
            // that uses a different line ending stays one line.
            string[] lines = options.Text.Split(new string[]
            {
                global::System.Environment.NewLine
            }, global::System.StringSplitOptions.None);
            System.Drawing.SizeF imageSize = new System.Drawing.SizeF((float)rasterImage.Width, (float)rasterImage.Height);
            float fontSize = TextImageHelper.FitFontSize(imageSize, lines, options.WatermarkFont);
            GalnoRas.Conversion.Options.Convert.Font font = options.WatermarkFont.WithSize(fontSize);
            // The angle of the image diagonal in degrees. For example, a 400x300 image gives
            // atan2(300, 400) ≈ 36.87°.
            double angle = global::System.Math.Atan2((double)imageSize.Height, (double)imageSize.Width) * 57.29577951308232;
            // The fitted font and the angle are stored in the options. The rendering below, and
            // any later use of the same options object, sees these values instead of the
            // originals.
            options.WatermarkFont = font;
            // The angle is truncated before it is negated, so 36.87° becomes -36.
            options.RotationAngle = (int)angle * -1;
            // The bounding box uses the untruncated angle, while the rotation uses the truncated
            // one.
            double radians = 3.141592653589793 * angle / 180.0;
            System.Drawing.SizeF textSize = TextImageHelper.MeasureLines(lines, font);
            double heightSin = (double)textSize.Height * global::System.Math.Sin(radians);
            double heightCos = (double)textSize.Height * global::System.Math.Cos(radians);
            double widthCos = (double)textSize.Width * global::System.Math.Cos(radians);
            double widthSin = (double)textSize.Width * global::System.Math.Sin(radians);
            // These are the sides of the rotated text's bounding box: w·cosθ + h·sinθ wide and
            // w·sinθ + h·cosθ high.
            double boundsWidth = widthCos + heightSin;
            double boundsHeight = widthSin + heightCos;
            // Centres the rotated bounds on the image. Top is truncated to int before halving,
            // while Left is halved first. Both are negative when the bounds are larger than the
            // image.
            options.Top = (int)((double)rasterImage.Height - boundsHeight) / 2;
            options.Left = (int)(((double)rasterImage.Width - boundsWidth) / 2.0);
        }
        // Renders the text first, then rotates it, then fades it. Without AutoAlign, the
        // RotationAngle, Top and Left set by the caller are used as given.
        byte[] watermark = TextImageHelper.RenderTextToPng(options.Text, options.WatermarkFont, options.GetColorCode());
        watermark = TextImageHelper.RotateImage(watermark, options.RotationAngle);
        watermark = TextImageHelper.ApplyOpacity(watermark, (float)options.Transparency);
        SelneNo.FileFormats.Tiff.TiffImage tiffImage = rasterImage as SelneNo.FileFormats.Tiff.TiffImage;
        // For TIFF, every frame receives the same watermark at the same position. That position
        // was computed from the whole image's dimensions.
        if (tiffImage != null)
        {
            foreach (SelneNo.FileFormats.Tiff.TiffFrame frame in tiffImage.Frames)
            {
                WatermarkProcessor.ApplyWatermark(frame, options.Background, options.Top, options.Left, watermark);
            }
        }
        else
        {
            WatermarkProcessor.ApplyWatermark(rasterImage, options.Background, options.Top, options.Left, watermark);
        }
        // Returns the same document object, modified in place.
        return image;
    }

    private static IDocument ApplyImageWatermark(FrameCountingImage image, GalnoRas.Conversion.Options.Convert.WatermarkImageOptions options)
    {
        SelneNo.RasterImage rasterImage = image.GetDocument() as SelneNo.RasterImage;
        // If the watermark is shrunk below, only this local copy is replaced, and options.Image
        // keeps the original bytes.
        byte[] watermark = options.Image;
        if (options.AutoAlign)
        {
            System.Drawing.SizeF watermarkSize = TextImageHelper.GetImageSize(watermark);
            System.Drawing.SizeF imageSize = new System.Drawing.SizeF((float)rasterImage.Width, (float)rasterImage.Height);
            float aspectRatio = watermarkSize.Width / watermarkSize.Height;
            double angle = global::System.Math.Atan2((double)imageSize.Height, (double)imageSize.Width) * 57.29577951308232;
            double radians = 3.141592653589793 * angle / 180.0;
            // maxWidth is the diagonal length minus twice (half the watermark height / tanθ),
            // minus a 50 px margin. Example: a 400x300 image with a 60 px high watermark gives 500
            // − 2·(30/0.75) − 50 = 370.
            double maxWidth = global::System.Math.Sqrt((double)(imageSize.Width * imageSize.Width + imageSize.Height * imageSize.Height)) - (double)watermarkSize.Height / 2.0 / global::System.Math.Tan(radians) * 2.0 - 50.0;
            // The watermark is only ever shrunk, never enlarged.
            if ((double)watermarkSize.Width > maxWidth)
            {
                // The new size keeps the aspect ratio and is truncated to whole pixels. For
                // example, a 740x148 watermark (ratio 5) with maxWidth 370 becomes 370x74.
                watermark = WatermarkProcessor.ResizeImage(watermark, (double)((int)maxWidth), (double)((int)(maxWidth / (double)aspectRatio)));
                // The size is measured again so the bounding box below uses the resized
                // dimensions.
                watermarkSize = TextImageHelper.GetImageSize(watermark);
            }
            options.RotationAngle = (int)angle * -1;
            double heightSin = (double)watermarkSize.Height * global::System.Math.Sin(radians);
            double heightCos = (double)watermarkSize.Height * global::System.Math.Cos(radians);
            double widthCos = (double)watermarkSize.Width * global::System.Math.Cos(radians);
            double widthSin = (double)watermarkSize.Width * global::System.Math.Sin(radians);
            double boundsWidth = widthCos + heightSin;
            double boundsHeight = widthSin + heightCos;
            options.Top = (int)((double)rasterImage.Height - boundsHeight) / 2;
            options.Left = (int)(((double)rasterImage.Width - boundsWidth) / 2.0);
        }
        // Rotation and fading happen after alignment, so the alignment is computed from the
        // watermark before it is rotated.
        watermark = TextImageHelper.RotateImage(watermark, options.RotationAngle);
        watermark = TextImageHelper.ApplyOpacity(watermark, (float)options.Transparency);
        SelneNo.FileFormats.Tiff.TiffImage tiffImage = rasterImage as SelneNo.FileFormats.Tiff.TiffImage;
        if (tiffImage != null)
        {
            foreach (SelneNo.FileFormats.Tiff.TiffFrame frame in tiffImage.Frames)
            {
                WatermarkProcessor.ApplyWatermark(frame, options.Background, options.Top, options.Left, watermark);
            }
        }
        else
        {
            WatermarkProcessor.ApplyWatermark(rasterImage, options.Background, options.Top, options.Left, watermark);
        }
        return image;
    }

    private static void ApplyWatermark(SelneNo.RasterImage image, bool background, int top, int left, byte[] watermark)
    {
        SelneNo.Graphics graphics = new SelneNo.Graphics(image);
        if (background)
        {
            // Only pixels that exactly match opaque white are made transparent. Near-white pixels
            // stay as they are.
            int[] pixels = image.LoadArgb32Pixels(image.Bounds);
            for (int i = 0; i < pixels.Length; i++)
            {
                int pixel = pixels[i];
                SelneNo.Color white = SelneNo.Color.White;
                if (pixel == white.ToArgb())
                {
                    int index = i;
                    SelneNo.Color transparent = SelneNo.Color.Transparent;
                    pixels[index] = transparent.ToArgb();
                }
            }
            image.SaveArgb32Pixels(image.Bounds, pixels);
            using (global::System.IO.MemoryStream memoryStream = new global::System.IO.MemoryStream())
            {
                byte[] foreground;
                SelneNo.ImageOptions.PngOptions pngOptions = new SelneNo.ImageOptions.PngOptions();
                pngOptions.ColorType = SelneNo.FileFormats.Png.PngColorType.TruecolorWithAlpha;
                // Saving as PNG with alpha keeps the new transparency, so the image can be redrawn
                // as a foreground layer.
                image.Save(memoryStream, pngOptions);
                foreground = memoryStream.ToArray();
                // The canvas is cleared to white and the watermark drawn, then the original image
                // is drawn over it. The watermark therefore shows only where the image was white.
                graphics.Clear(SelneNo.Color.White);
                WatermarkProcessor.DrawWatermarkImage(graphics, watermark, (float)top, (float)left);
                WatermarkProcessor.DrawWatermarkImage(graphics, foreground, 0f, 0f);
                return;
            }
        }
        // Without background mode, the watermark is simply drawn over the image.
        WatermarkProcessor.DrawWatermarkImage(graphics, watermark, (float)top, (float)left);
    }

    public static void DrawWatermarkImage(SelneNo.Graphics graphics, byte[] imageData, float top, float left)
    {
        using (global::System.IO.MemoryStream memoryStream = new global::System.IO.MemoryStream(imageData))
        {
            using (SelneNo.Image image = DocumentLoader2.LoadImage(memoryStream))
            {
                // Left becomes x and top becomes y, even though the parameters arrive as top then
                // left.
                graphics.DrawImage(image, new SelneNo.PointF(left, top));
            }
        }
    }

    /// <summary>
    /// The loaded image is disposed after saving. It is saved in its own format at the new size.
    /// </summary>
    private static byte[] ResizeImage(byte[] imageData, double width, double height)
    {
        byte[] result;
        using (global::System.IO.MemoryStream memoryStream = new global::System.IO.MemoryStream(imageData))
        {
            using (SelneNo.Image image = DocumentLoader2.LoadImage(memoryStream))
            {
                // The requested width and height are truncated to whole pixels.
                image.Resize((int)width, (int)height, SelneNo.ResizeType.HighQualityResample);
                using (global::System.IO.MemoryStream resizedStream = new global::System.IO.MemoryStream())
                {
                    image.Save(resizedStream);
                    result = StreamUtilities.ToByteArray(resizedStream);
                }
            }
        }
        return result;
    }
}
