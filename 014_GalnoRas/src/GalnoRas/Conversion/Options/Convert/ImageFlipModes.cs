using GalnoRas.Conversion.Contracts;
using System;
using System.Diagnostics;

namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// Represents document flip mode.
    /// </summary>
    /// <seealso cref="GalnoRas.Conversion.Contracts.Enumeration" />
    [Serializable]
    public class ImageFlipModes : Enumeration
    {
        [DebuggerNonUserCode]
        public ImageFlipModes()
        {
        }

        private ImageFlipModes(string value, string description) : base(value, description)
        {
        }

        /// <summary>
        /// No flip.
        /// </summary>
        public static readonly ImageFlipModes None = new ImageFlipModes("none", "None");

        /// <summary>
        /// Flip along X axis.
        /// </summary>
        public static readonly ImageFlipModes FlipX = new ImageFlipModes("flipx", "FlipXY");

        /// <summary>
        /// Flip along Y axis.
        /// </summary>
        public static readonly ImageFlipModes FlipY = new ImageFlipModes("flipy", "RotateFlipXY");

        /// <summary>
        /// Flip along both X and Y axis.
        /// </summary>
        public static readonly ImageFlipModes FlipXY = new ImageFlipModes("flipxy", "RotateFlipXY");
    }
}
