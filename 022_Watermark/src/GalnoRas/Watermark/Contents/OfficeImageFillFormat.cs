namespace GalnoRas.Watermark.Contents
{
    using GalnoRas.Watermark.Contents.Image;
    using System;

    /// <summary>
    /// Represents a picture to apply to a shape.
    /// </summary>
    /// <typeparam name="TWatermarkableImage">Image with effects.</typeparam>
    public abstract class OfficeImageFillFormat<TWatermarkableImage>
        where TWatermarkableImage : WatermarkableImage
    {
        /// <summary>
        /// Sets the image, transparency and tiling in one call, in that order, through the abstract
        /// setters. The setters may check their values.
        /// </summary>
        internal void ApplyImageFill(TWatermarkableImage image, double transparency, bool tileAsTexture)
        {
            BackgroundImage = image;
            Transparency = transparency;
            TileAsTexture = tileAsTexture;
        }

        internal void ValidateBackgroundImage()
        {
            // Call this before using the fill. A missing background image throws
            // InvalidOperationException.
            if (BackgroundImage == null)
                throw new InvalidOperationException(StringLookup.GetString(1145198272));
        }

        /// <summary>
        /// Gets or sets a value indicating whether the picture is tiled across the background or stretched.
        /// </summary>
        /// <value>
        ///   <c>true</c> if picture is tiled across the background; otherwise, <c>false</c>.
        /// </value>
        public abstract bool TileAsTexture { get; set; }

        /// <summary>
        /// Gets or sets the level of transparency where 0.0 is fully opaque and 1.0 fully transparent.
        /// </summary>
        /// <value>
        /// The level of transparency where 0.0 is fully opaque and 1.0 fully transparent.
        /// </value>
        public abstract double Transparency { get; set; }

        /// <summary>
        /// Gets the ImageData object containing the background image.
        /// </summary>
        /// <value>
        /// The ImageData object containing the background image.
        /// </value>
        public abstract TWatermarkableImage BackgroundImage { get; set; }
    }
}
