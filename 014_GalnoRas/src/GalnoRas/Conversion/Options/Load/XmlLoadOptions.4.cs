using System.Collections.Generic;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// XmlLoadOptions
    /// </summary>
    public sealed class XmlLoadOptions : LoadOptions
    {
        /// <summary>
        /// Gets or sets the XSL-FO conversion options. 
        /// </summary>
        /// <value>
        /// Possible values are:
        /// <para><see cref="Pdf"/></para>
        /// <para><see cref="PCL"/></para>
        /// <para><see cref="Ptx"/></para>
        /// <para><see cref="Rtf"/></para>
        /// <para><see cref="PS"/></para>
        /// </value>
        public XslFoConversionFactory XslFoFactory { get; set; }

        /// <summary>
        /// XslFoFactory is compared as one value, so two factories that are separate objects may
        /// not count as equal unless their type defines equality.
        /// </summary>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return Format;
            yield return XslFoFactory;
        }
    }
}
