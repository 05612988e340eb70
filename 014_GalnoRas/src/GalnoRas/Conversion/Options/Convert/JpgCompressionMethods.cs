using GalnoRas.Conversion.Contracts;
using System;
using System.Diagnostics;

namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// Represents jpg compression methods.
    /// </summary>
    /// <seealso cref="GalnoRas.Conversion.Contracts.Enumeration" />
    [Serializable]
    public class JpgCompressionMethods : Enumeration
    {
        [DebuggerNonUserCode]
        public JpgCompressionMethods()
        {
        }

        private JpgCompressionMethods(string value, string description) : base(value, description)
        {
        }

        /// <summary>
        /// Baseline JPEG compression method accounts the majority of JPEG images used by web developers.
        /// </summary>
        public static readonly JpgCompressionMethods Baseline = new JpgCompressionMethods("Baseline", "Baseline sequential DCT-based JPEG compression method");

        /// <summary>
        /// Progressive encoding mode uses spectral selection and successive approximation. 
        /// It supports arithmetic encoding method and Huffman encoding method but it would not use them together in an image.
        /// </summary>
        public static readonly JpgCompressionMethods Progressive = new JpgCompressionMethods("Progressive", "Progressive DCT-based JPEG compression method");

        /// <summary>
        /// Sequential losless JPEG compression method is based on spatial method.
        /// It does not have divisive loss in image reproduction as in the case of DCT-based JPEG methods or sub-sampling.
        /// </summary>
        public static readonly JpgCompressionMethods Lossless = new JpgCompressionMethods("Lossless", "Sequential losless JPEG compression method");

        /// <summary>
        /// JPEG-LS Lossless and Near Lossless sequential JPEG compression method supports both grayscale and
        /// palette color images.
        /// </summary>
        public static readonly JpgCompressionMethods JpegLs = new JpgCompressionMethods("JpegLs", "JPEG-LS Lossless and Near Lossless sequential JPEG compression method");
    }
}
