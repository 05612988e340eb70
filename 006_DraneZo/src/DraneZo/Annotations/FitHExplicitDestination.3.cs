using System;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Defines a horizontal fit explicit destination
    /// </summary>
    public sealed class FitHExplicitDestination : ExplicitDestination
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
                // /FitH top].
                return GetNumber(2);
            }
        }

        /// <summary>
        /// Returns a string that represents the current destination
        /// </summary>
        /// <returns>A string that represents the current destination.</returns>
        public override string ToString()
        {
            // InvariantCulture keeps '.' as the decimal mark, so output does not depend on the
            // thread culture.
            return string.Format(this.InvariantCulture, ResourceStrings.ezih(937217178), PageNumber, Top);
        }
    }
}
