using System;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Represents fit window to destination height explicit destination
    /// </summary>
    public sealed class FitBVExplicitDestination : ExplicitDestination
    {
        /// <summary>
        /// Gets the left position of the destination relative to the window.
        /// </summary>
        public double Left
        {
            // Reads the number at position 2 of the destination, the same position that the
            // horizontal variants use for Top.
            get { return GetNumber(2); }
        }
        /// <summary>
        /// Returns a <see cref="T:System.String"></see> that represents the PDF code of <see cref="DraneZo.Annotations.FitBVExplicitDestination">FitBVExplicitDestination</see> Action. 
        /// </summary>
        public override string ToString()
        {
            // Formats the page number and then Left, using Culture so that the decimal separator
            // is fixed.
            return String.Format(Culture, StringLookup.Get(392080202), PageNumber, Left);
        }
    }
}
