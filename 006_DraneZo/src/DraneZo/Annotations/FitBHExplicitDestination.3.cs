using System;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Defines fit bounding box horizontally explicit destination
    /// </summary>
    public sealed class FitBHExplicitDestination : ExplicitDestination
    {
        /// <summary>
        /// Gets the top.
        /// </summary>
        /// <value>The top.</value>
        public Double Top
        {
            get
            {
                // Index 2 follows the page and fit type, as in the PDF destination array [page
                // /FitBH top].
                return GetNumber(2);
            }
        }

        /// <summary>
        /// Returns a string that represents the current destination
        /// </summary>
        /// <returns>A string that represents the current destination.</returns>
        public override string ToString()
        {
            // InvariantCulture keeps '.' as the decimal mark, so 12.5 never prints as "12,5".
            return string.Format(this.InvariantCulture, ResourceStrings.ezih(937217232), PageNumber, Top);
        }
    }
}
