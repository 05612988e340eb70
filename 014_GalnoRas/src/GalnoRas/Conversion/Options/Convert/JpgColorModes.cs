using GalnoRas.Conversion.Contracts;
using System;
using System.Diagnostics;

namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// Represents jpg color mode.
    /// </summary>
    /// <seealso cref="GalnoRas.Conversion.Contracts.Enumeration" />
    [Serializable]
    public class JpgColorModes : Enumeration
    {
        [DebuggerNonUserCode]
        public JpgColorModes()
        {
        }

        private JpgColorModes(string value, string description) : base(value, description)
        {
        }

        /// <summary>
        /// Gets the YCbCr color model.
        /// </summary>
        public static readonly JpgColorModes YCbCr = new JpgColorModes("YCbCr", "YCbCr color model");

        /// <summary>
        /// Gets the RGB color model.
        /// </summary>
        public static readonly JpgColorModes Rgb = new JpgColorModes("RGB", "RGB color model");

        /// <summary>
        /// Gets the CMYK color model.
        /// </summary>
        public static readonly JpgColorModes Cmyk = new JpgColorModes("CMYK", "CMYK color model");

        /// <summary>
        /// Gets the YCCK color model.
        /// </summary>
        public static readonly JpgColorModes Ycck = new JpgColorModes("YCCK", "YCCK color model");

        /// <summary>
        /// Gets the grayscale color model
        /// </summary>
        public static readonly JpgColorModes Grayscale = new JpgColorModes("Grayscale", "Grayscale color model");
    }
}
