using System;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Defines fit bounding box vertically explicit destination
    /// </summary>
    public sealed class FitBVExplicitDestination : ExplicitDestination
    {
        /// <summary>
        /// Gets the left.
        /// </summary>
        /// <value>The left.</value>
        public Double Left
        {
            get
            {
                // Index 2 follows the page and fit type, as in the PDF destination array [page
                // /FitBV left].
                return GetNumber(2);
            }
        }

        /// <summary>
        /// Returns a string that represents the current destination
        /// </summary>
        /// <returns>A string that represents the current destination.</returns>
        public override string ToString()
        {
            // InvariantCulture keeps '.' as the decimal mark whatever the thread culture.
            return string.Format(this.InvariantCulture, ResourceStrings.ezih(937217252), PageNumber, Left);
        }
    }
}
