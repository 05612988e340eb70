using GalnoRas.Conversion.Contracts;
using System;
using System.Runtime.CompilerServices;

namespace GalnoRas.Conversion.Options.Load
{
    /// <summary>
    /// Page layout options
    /// </summary>
    [Serializable]
    public class PageLayoutOptions : FlagsEnumeration
    {
        /// <summary>
        /// The values are bit flags, so options can be combined. None is 0, ScaleToPageWidth is 2
        /// and ScaleToPageHeight is 4, and width plus height gives 6.
        /// </summary>
        private PageLayoutOptions(int value, string displayName, string description) : base(value, displayName, description)
        { }

        /// <summary>
        /// No page layout option; scaling will affect normal layout; fit to unit value
        /// </summary>
        public static readonly PageLayoutOptions None = new PageLayoutOptions(0, "No layout option", "Scaling will affect normal layout; fit to unit value");

        /// <summary>
        /// Keep page width
        /// </summary>
        public static readonly PageLayoutOptions ScaleToPageWidth = new PageLayoutOptions(2, "Scale to page width", "Keep page width");

        /// <summary>
        /// Keep page height
        /// </summary>
        public static readonly PageLayoutOptions ScaleToPageHeight = new PageLayoutOptions(4, "Scale to page height", "Keep page height");
    }
}
