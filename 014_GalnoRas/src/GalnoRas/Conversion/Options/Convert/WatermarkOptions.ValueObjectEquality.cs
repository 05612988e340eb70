/*
 * Lists the eleven WatermarkOptions settings, covering text, font, color, size, position,
 * rotation, transparency, background and image, as its ValueObject components.
 */
namespace GalnoRas.Conversion.Options.Convert
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using Contracts;

    [System.Serializable]
    public sealed partial class WatermarkOptions : ValueObject, ICloneable
    {
        #region Public Methods

        public override IEnumerable<object> ValueObjectEquality()
        {
            yield return Text;
            // Font, Color and Image are System.Drawing values yielded as they are, not broken into
            // their parts.
            yield return Font;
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

        #endregion
    }
}
