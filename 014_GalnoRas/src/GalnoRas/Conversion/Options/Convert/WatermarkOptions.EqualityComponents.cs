using System;
using System.Collections.Generic;
using System.Drawing;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.Helpers;
using GalnoRas.Conversion.Licensing.Utils;

namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// Options class which is used when adding watermark on output document.
    /// </summary>
    [Serializable]
    public sealed partial class WatermarkOptions : ValueObject, ICloneable
    {
        /// <summary>
        /// Gets comparison equality components.
        /// </summary>
        /// <returns>Return equality components</returns>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            // All eleven settings, from text through image, must match for two watermark settings
            // to compare equal. A change in Transparency alone makes them differ.
            yield return Text;
            yield return WatermarkFont;
            yield return Color;
            yield return Width;
            yield return Height;
            yield return Top;
            yield return Left;
            yield return RotationAngle;
            yield return Transparency;
            yield return Background;
            yield return Image;
        }
    }
}
