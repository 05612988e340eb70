namespace GalnoRas.Conversion.Options.Convert
{
    #pragma warning disable 1591
    using GalnoRas.Conversion.Internal.Logging;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Watermark options to add image on converted output documents.
    /// </summary>
    [Serializable]
    public sealed partial class WatermarkImageOptions : WatermarkOptions
    {
        /// <summary>
        /// Gets the components used for equality comparison.
        /// </summary>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            // Image watermark equality covers its geometry, rotation, transparency, background,
            // image and auto-align flag.
            yield return Width;
            yield return Height;
            yield return Top;
            yield return Left;
            yield return RotationAngle;
            yield return Transparency;
            yield return Background;
            // Image is compared as one component, so equality of two image watermarks depends on
            // how that value compares.
            yield return Image;
            yield return AutoAlign;
        }
    }
}
