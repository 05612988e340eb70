/*
 * Presents a Word fill's image as a watermarkable background image. Opacity is exposed as
 * transparency, and the image object is created lazily from the fill's bytes and then cached.
 * Setting a new image changes the fill's visibility and moves the imageData registration, and
 * texture tiling is not supported.
 */
using System;
using ZenbeMex.Drawing;
using GalnoRas.Watermark.Contents;
using GalnoRas.Watermark.Contents.WordProcessing;

internal sealed class WordImageFill : OfficeImageFillFormat<WordProcessingWatermarkableImage>
{
    private readonly WordProcessingContent content;
    private readonly Fill fill;
    private readonly ImageData imageData;
    private WordProcessingWatermarkableImage image;

    public WordImageFill(Fill fill, ImageData imageData, WordProcessingContent content)
    {
        this.fill = fill;
        this.imageData = imageData;
        this.content = content;
    }

    public override bool TileAsTexture
    {
        get
        {
            // Tiling is always reported as off, and setting it throws NotSupportedException
            // whatever the value.
            return false;
        }
        set
        {
            throw new NotSupportedException(StringLookup.aix(1145185432));
        }
    }

    public override double Transparency
    {
        get
        {
            // With no background image, transparency reads 0; otherwise it is 1 minus the opacity,
            // so an opacity of 0.25 gives 0.75.
            if (BackgroundImage == null)
            {
                return 0d;
            }
            return 1d - fill.Opacity;
        }
        set
        {
            // The image check runs before the range check. The value and the bounds 0 and 1 go to
            // ArgumentChecker.bzg, and a value of 0.3 then stores an opacity of 0.7.
            ValidateBackgroundImage();
            ArgumentChecker.bzg(StringLookup.aix(1145195239), value, 0d, 1d);
            fill.Opacity = 1d - value;
        }
    }

    public override WordProcessingWatermarkableImage BackgroundImage
    {
        get
        {
            // The image is created only once, when the fill is visible and has bytes; after that
            // the cached object is returned even if the fill changes.
            if (image == null && fill.Visible && fill.ImageBytes != null)
            {
                image = new WordProcessingWatermarkableImage(content, imageData, fill.ImageBytes);
            }
            return image;
        }
        set
        {
            ContentWatermarkRegistry.ani();
            if (image != null)
            {
                // The previous image releases imageData before any new image registers it.
                image.UnregisterImageData(imageData);
            }
            if (value == null)
            {
                // Clearing hides the fill and empties the image bytes only if the fill had bytes;
                // in either case the getter then returns null.
                if (fill.ImageBytes != null)
                {
                    fill.Visible = false;
                    imageData.ImageBytes = null;
                }
            }
            else
            {
                // A new image makes the fill visible and is bound to this content before it
                // registers imageData.
                fill.Visible = true;
                value.BindContent(content);
                value.RegisterImageData(imageData);
            }
            image = value;
        }
    }
}
