namespace GalnoRas.Conversion.Options.Convert
{
    #pragma warning disable 1591
    using GalnoRas.Conversion.Internal.Logging;
    using System;
    using System.Collections.Generic;
    using System.Drawing;

    /// <summary>
    /// Watermark options allows to setup watermark on text/pdf/image documents.
    /// </summary>
    [Serializable]
    public sealed partial class WatermarkTextOptions : WatermarkOptions
    {
        /// <summary>
        /// Gets the components used for equality comparison.
        /// </summary>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            // Text watermark equality covers the text, font and color as well as the shared
            // placement and appearance settings.
            yield return Text;
            yield return WatermarkFont;
            // Color is a System.Drawing.Color, so it is compared by value rather than by
            // reference.
            yield return Color;
            yield return Width;
            yield return Height;
            yield return Top;
            yield return Left;
            yield return RotationAngle;
            yield return Transparency;
            yield return Background;
            yield return AutoAlign;
        }
    }
}
