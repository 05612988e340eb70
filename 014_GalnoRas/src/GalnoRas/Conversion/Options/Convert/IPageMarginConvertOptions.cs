using System;

namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// The convert options interface that provides the page margin properties.
    /// </summary>
    public interface IPageMarginConvertOptions : IConvertOptions
    {
        /// <summary>
        /// Top margin of page based on Inches.
        /// Null means 0.10Inches margin.
        /// </summary>
        /// <value>
        /// The size of the margin.
        /// </value>
        float? MarginTop { get; set; }

        /// <summary>
        /// Bottom margin of page based on Inches.
        /// Null means 0.10Inches margin.
        /// </summary>
        /// <value>
        /// The size of the margin.
        /// </value>
        float? MarginBottom { get; set; }

        /// <summary>
        /// Left margin of page based on Inches.
        /// </summary>
        /// <value>
        /// The size of the margin.
        /// </value>
        float? MarginLeft { get; set; }

        /// <summary>
        /// Right margin of page based on Inches.
        /// </summary>
        /// <value>
        /// The size of the margin.
        /// </value>
        float? MarginRight { get; set; }
    }
}
