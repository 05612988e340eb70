using GalnoRas.Conversion.Contracts;
using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// Represents the jpeg options.
    /// </summary>
    /// <seealso cref="GalnoRas.Conversion.Contracts.ValueObject" />
    [Serializable]
    public sealed class JpegOptions : ValueObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="JpegOptions"/> class.
        /// </summary>
        /// <remarks>
        /// Defaults:
        /// <list type="bullet">
        /// <item>
        /// <see cref="JpegOptions"/> is set to 100. Value ranges: <code>[1;100]</code>
        /// </item>
        /// <item>
        /// <see cref="ColorMode"/> is set to
        /// <see cref="JpgColorModes.YCbCr"/>
        /// </item>
        /// <item>
        /// <see cref="Compression"/> is set to
        /// <see cref="JpgCompressionMethods.Baseline"/>
        /// </item>
        /// </list>
        /// </remarks>
        public JpegOptions()
        {
            Quality = 100;
            ColorMode = JpgColorModes.YCbCr;
            Compression = JpgCompressionMethods.Baseline;
        }

        /// <summary>
        /// Gets or sets the quality of jpg conversion, value should be in the range of 1...100.
        /// </summary>
        /// <value>
        /// The quality.
        /// </value>
        public int Quality { get; set; }

        /// <summary>
        /// Gets or sets the color mode.
        /// </summary>
        /// <value>
        /// The color mode.
        /// </value>
        public JpgColorModes ColorMode { get; set; }

        /// <summary>
        /// Gets or sets the compression.
        /// </summary>
        /// <value>
        /// The compression.
        /// </value>
        public JpgCompressionMethods Compression { get; set; }

        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return Quality;
            yield return ColorMode;
            yield return Compression;
        }
    }
}
