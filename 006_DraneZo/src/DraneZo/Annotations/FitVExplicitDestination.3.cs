using System;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Defines a vertical fit explicit destination
    /// </summary>
    public sealed class FitVExplicitDestination : ExplicitDestination
    {
        /// <summary>
        /// Gets the left position.
        /// </summary>
        public Double Left
        {
            get
            {
                // Index 2 follows the page and fit type, as in the PDF destination array [page
                // /FitV left].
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
            return string.Format(InvariantCulture, ResourceStrings.ezih(937217096), PageNumber, Left);
        }
    }
}
