using SelneNo;
using SelneNo.FileFormats.Tiff;
using GalnoRas.Conversion.Options.Convert;
using System;
using System.Collections.Generic;
using System.Threading;

/// <summary>
/// Applies the flip, brightness, contrast, gamma and background options to a raster image in place
/// before it is saved.
/// </summary>
internal sealed class ImageAdjustmentProcessor : ConversionHandler, IDocumentProcessor
{
    private static void FlipImage(RasterImage image, ImageFlipModes imageFlipModes)
    {
        // None returns early so the image is not rewritten for a no-op flip.
        if (imageFlipModes == ImageFlipModes.None) return;

        Dictionary<ImageFlipModes, RotateFlipType> rotateFlips = new Dictionary<ImageFlipModes, RotateFlipType>
        {
            { ImageFlipModes.FlipX, RotateFlipType.RotateNoneFlipX},
            { ImageFlipModes.FlipY, RotateFlipType.RotateNoneFlipY},
            { ImageFlipModes.FlipXY, RotateFlipType.RotateNoneFlipXY}
        };
        // A mode missing from the table falls back to RotateNoneFlipNone instead of throwing.
        RotateFlipType rotateFlipType = rotateFlips.ContainsKey(imageFlipModes) ? rotateFlips[imageFlipModes] : RotateFlipType.RotateNoneFlipNone;
        image.RotateFlip(rotateFlipType);
    }

    private static void ChangeBrightness(RasterImage image, int brightness)
    {
        if (brightness != 0)
            image.AdjustBrightness(brightness);
    }

    private static void ChangeContrast(RasterImage image, int contrast)
    {
        if (contrast != 0)
            image.AdjustContrast((float)contrast);
    }

    private static void ChangeGamma(RasterImage image, float gamma)
    {
        // Gamma is a float, so a tolerance of 0.001 is used rather than an exact zero test; values
        // within it are skipped.
        if (Math.Abs(gamma) > 0.001)
            image.AdjustGamma(gamma);
    }

    private static void ReplaceBackgroundColor(RasterImage image, System.Drawing.Color? color)
    {
        if (!color.HasValue)
            return;

        // Only pixels exactly equal to the image's transparent colour are replaced, compared as
        // packed ARGB integers.
        int transparentColor = image.TransparentColor.ToArgb();
        int newColor = color.Value.ToArgb();
        // A TIFF is replaced frame by frame, because each frame holds its own pixel data.
        if (image is TiffImage tiffImage)
        {
            foreach (TiffFrame r in tiffImage.Frames)
            {
                ReplaceBackgroundColor(r, transparentColor, newColor);
            }
        }
        else
        {
            ReplaceBackgroundColor(image, transparentColor, newColor);
        }
    }

    private static void ReplaceBackgroundColor(RasterImage image, int transparentColor, int newColor)
    {
        var pixels = image.LoadArgb32Pixels(image.Bounds);
        // A null pixel buffer leaves the image untouched.
        if (pixels == null) return;
        for (int i = 0; i < pixels.Length; i++)
            if (pixels[i] == transparentColor)
                pixels[i] = newColor;
        image.SaveArgb32Pixels(image.Bounds, pixels);
    }

    /// <summary>
    /// Any other document or options type is returned unchanged. The steps run in a fixed order, so
    /// the background colour is matched after the brightness, contrast and gamma changes have been
    /// applied.
    /// </summary>
    public IDocument Process(IDocument document, ConvertOptions options,
        CancellationToken cancellationToken = default(CancellationToken))
    {
        var imageOptions = options as ImageConvertOptions;
        var imageDocument = document as ImageDocumentLoader;
        if (imageOptions == null || imageDocument == null)
            return document;

        var image = imageDocument.GetDocument() as RasterImage;
        if (image == null)
            return document;

        FlipImage(image, imageOptions.FlipMode);
        ChangeBrightness(image, imageOptions.Brightness);
        ChangeContrast(image, imageOptions.Contrast);
        ChangeGamma(image, imageOptions.Gamma);
        ReplaceBackgroundColor(image, imageOptions.BackgroundColor);

        return document;
    }
}
