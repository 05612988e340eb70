/*
 * Adjusts a bitmap's contrast and brightness and applies an optional effect, all through GDI+
 * colour matrices. ApplyFilter takes the contrast from the pair's end value, the brightness from
 * its start value and the effect from its token. It picks the order of the two stages from the
 * effect. Each stage that changes the image draws it into a new bitmap and disposes the input, so
 * callers must use only the returned bitmap. A stage that makes no change returns the same
 * instance undisposed.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

/// <summary>
/// Provides a set of static methos that changes image contrast
/// and brightness.
/// </summary>
internal sealed partial class ImageFilterProcessor
{
    public static Bitmap ApplyFilter(Bitmap image, ClampedPair contrastBrightness) 
    {
        // When IsWithinPixelLimit is true, the input is returned untouched and no filtering
        // happens.
        if (ImageUtilities.IsWithinPixelLimit(image.Width, image.Height))
            return image;

        // With Normalize, contrast and brightness are adjusted before the threshold is applied.
        // With any other effect, the effect comes first and the adjustment follows.
        if (contrastBrightness.GetToken() == EffectMode.Normalize)
            return ApplyEffect(AdjustContrastBrightness(image, contrastBrightness.GetEnd(), contrastBrightness.GetStart()), contrastBrightness.GetToken());
        else
            return AdjustContrastBrightness(ApplyEffect(image, contrastBrightness.GetToken()), contrastBrightness.GetEnd(), contrastBrightness.GetStart());
    }

    private static Bitmap ApplyEffect(Bitmap image, EffectMode contrast) 
    {
        switch (contrast) {
            case EffectMode.None:
                return image;
            case EffectMode.Normalize:
                {
                    // Applies the cdxt matrix, then a 0.5 threshold that snaps each channel to its
                    // minimum or maximum.
                    var imageAttributes = new ImageAttributes();
                    imageAttributes.SetColorMatrix(cdxt());

                    // make True Color image to black and white
                    imageAttributes.SetThreshold(0.5f);

                    var resulted = RenderWithAttributes(image, imageAttributes);
                    return resulted;
                }
            case EffectMode.Grayscale:
                {
                    var imageAttributes = new ImageAttributes();
                    imageAttributes.SetColorMatrix(cdxt());

                    var resulted = RenderWithAttributes(image, imageAttributes);
                    return resulted;
                }
            // An EffectMode value with no case here fails instead of returning the image
            // unchanged.
            default:
                throw new InvalidOperationException("Unknown value of imageContrast");
        }
    }

    private static Bitmap AdjustContrastBrightness(Bitmap image, float contrast, float brightness) 
    {
        // When both values sit near the midpoint, the matrix would be close to identity, so
        // drawing is skipped and no new bitmap is made.
        if (ClampedPair.IsStartNearHalf(brightness) && ClampedPair.IsEndNearHalf(contrast))
            return image;

        var imageAttributes = new ImageAttributes();
        imageAttributes.SetColorMatrix(CreateContrastBrightnessMatrix(contrast, brightness));
        var resulted = RenderWithAttributes(image, imageAttributes);
        return resulted;
    }

    private static Bitmap RenderWithAttributes(Bitmap image, ImageAttributes imageAttributes) 
    {
        var resulted = new Bitmap(image.Width, image.Height);
        resulted.SetResolution(image.HorizontalResolution, image.VerticalResolution);
        // The output gets the source's size and resolution, so only the colours change.
        using (var gr = ImageUtilities.CreateGraphics(resulted)) {
            gr.DrawImage(
                image,
                new Rectangle(0, 0, image.Width, image.Height),
                0,
                0,
                image.Width,
                image.Height,
                GraphicsUnit.Pixel,
                imageAttributes);
        }

        // releasing memory
        image.Dispose();
        return resulted;
    }

    /// <summary>
    /// contrast = {[0:0.5]; [0.5; 1]; (1; 500]}
    /// brightness = [0; 1]
    /// </summary>
    private static ColorMatrix CreateContrastBrightnessMatrix(float contrast, float brightness) 
    {
        // Maps contrast to a colour scale factor. For example, 0.25 gives 0.5 and 0.5 gives
        // tan(0)+1 = 1. A value of 0.75 gives 1.1·tan(π/4)+1 = 2.1. Above 0.99, the factor is
        // fixed at 500, and the Min also caps the tan branch at 500.
        float gamma;
        if (contrast < 0.5f) // contrast in range [0; 0.5)
            gamma = 2 * contrast;
        else if (contrast > 0.99f) // contrast in range (0.99; 1]
            gamma = 500f;
        else // contrast in range [0.5; 0.99]
            gamma = System.Math.Min(1.1f * (float)System.Math.Tan(System.Math.PI * (contrast - 0.5f)) + 1, 500f);

        // Offset is added to R, G and B after scaling, through the matrix's last row. For example,
        // brightness 0.5 with gamma 1 gives offset 0, so the matrix becomes identity.
        var offset = gamma * (brightness - 1) + brightness;
        return new ColorMatrix(
            new[] {
                new[] { gamma, 0, 0, 0, 0 },
                new[] { 0, gamma, 0, 0, 0 },
                new[] { 0, 0, gamma, 0, 0 },
                new[] { 0f, 0, 0, 1, 0 },
                new[] { offset, offset, offset, 0, 1 },
            }
        );
    }
}
