using System.Linq;
using Aspose.Slides;
using Aspose.Slides.Effects;
using GalnoRas.Watermark.Common;
using Size = System.Drawing.Size;

namespace GalnoRas.Watermark.Contents.Presentation
{
    /// <summary>
    /// Represents background image fill format settings for <see cref="PresentationShape"/> and <see cref="PresentationSlide"/> class instance.
    /// </summary>
    public class PresentationImageFillFormat : OfficeImageFillFormat<PresentationWatermarkableImage>
    {
        /// <summary>
        /// All reads and writes go to this fill format. Images are registered through the content.
        /// </summary>
        readonly IFillFormat fillFormat;
        readonly PresentationContent content;

        internal PresentationImageFillFormat(IFillFormat s, PresentationContent x)
        {
            fillFormat = s;
            content = x;
        }

        /// <summary>
        /// Gets or sets a boolean value indicating whether the image is tiled as texture.
        /// </summary>
        /// <seealso cref="PresentationWatermarkableImage"/>
        /// <value>true if the image in tiled as texture; otherwise, false.</value>
        public override bool TileAsTexture
        {
            // Reports false whenever there is no picture fill, whatever the picture fill mode.
            get { return BackgroundImage != null && fillFormat.PictureFillFormat.PictureFillMode == PictureFillMode.Tile; }
            set
            {
                ValidateBackgroundImage();
                // Setting false selects Stretch, not the mode used before tiling.
                fillFormat.PictureFillFormat.PictureFillMode = value ? PictureFillMode.Tile : PictureFillMode.Stretch;
            }
        }

        /// <summary>
        /// A double value indicating image's transparency, within a range from 0.0 to 1.0 where 1.0 means completely transparent.
        /// </summary>
        /// <seealso cref="PresentationWatermarkableImage"/>
        /// <returns>Image's transparency value.</returns>
        public override double Transparency
        {
            get
            {
                if (BackgroundImage == null)
                    return 0;

                var alphaModule = GetAlphaModulateFixedIfExist();
                // Amount is opacity in percent: Amount 25 gives transparency 0.75. With no alpha
                // effect the image counts as opaque (0).
                return alphaModule != null ? 1f - alphaModule.Amount/100f : 0;
            }
            set
            {
                ValidateBackgroundImage();
                // Values outside 0.0..1.0 are rejected before any effect is changed.
                ArgumentChecker.IsFloatBetween(nameof(value), value, 0.0d, 1.0d);
                // Example: transparency 0.3 gives alpha 70.
                float alpha = (float)(1 - value) * 100;
                var alphaModule = GetAlphaModulateFixedIfExist();
                // The existing alpha effect is reused, so repeated sets do not stack effects.
                if (alphaModule != null)
                {
                    alphaModule.Amount = alpha;
                }
                else
                {
                    fillFormat.PictureFillFormat.Picture.ImageTransform.AddAlphaModulateFixedEffect(alpha);
                }
            }
        }

        /// <summary>
        /// Gets or sets image that is currently used as background or null if current gackground type isn't image.
        /// </summary>
        /// <seealso cref="PresentationWatermarkableImage"/>
        /// <returns>Current background image.</returns>
        public override PresentationWatermarkableImage BackgroundImage
        {
            // Each read goes through content.AddWatermarkableImage. Returns null for any fill type
            // other than Picture.
            get { return fillFormat.FillType == FillType.Picture ? content.AddWatermarkableImage(fillFormat.PictureFillFormat.Picture.Image) : null; }
            set
            {
                ContentWatermarkRegistry.ThrowIfNotLicensed();
                if (value == null)
                {
                    // Null clears only picture or undefined fills. Other fill types stay as they
                    // are.
                    if (fillFormat.FillType == FillType.Picture || fillFormat.FillType == FillType.NotDefined)
                        fillFormat.FillType = FillType.NoFill;
                }
                else
                {
                    // The presentation image is created once per watermarkable image and reused on
                    // later assignments.
                    value.BindContent(content);
                    if (value.GetPptImage() == null)
                        value.SetPptImage(content.AddWatermarkableImage(value.GetImageBytes()));
                    
                    fillFormat.FillType = FillType.Picture;
                    fillFormat.PictureFillFormat.Picture.Image = value.GetPptImage();
                }
            }
        }

        IAlphaModulateFixed GetAlphaModulateFixedIfExist()
        {
            // Searches from the end, so the last alpha effect in the transform chain is the one
            // read and changed.
            for (var i = fillFormat.PictureFillFormat.Picture.ImageTransform.Count - 1; i >= 0; i--)
            {
                var module = fillFormat.PictureFillFormat.Picture.ImageTransform[i] as IAlphaModulateFixed;
                if (module != null)
                    return module;
            }
            return null;
        }
    }
}
