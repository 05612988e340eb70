using System;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Represents fit window height explicit destination
    /// </summary>
    public sealed class FitVExplicitDestination : ExplicitDestination
    {
        /// <summary>
        /// Gets the left position of the destination relative to the window.
        /// </summary>
        public double Left
        {
            // Reads the number at position 2 of the destination. This property can only be read.
            get { return GetNumber(2); }
        }
        /// <summary>
        /// Returns a <see cref="T:System.String"></see> that represents the PDF code of <see cref="DraneZo.Annotations.FitVExplicitDestination">FitVExplicitDestination</see> Action. 
        /// </summary>
        public override string ToString()
        {
            // Formats the page number and then Left, using Culture so that the decimal separator
            // is fixed.
            return String.Format(Culture, StringLookup.Get(392080286), PageNumber, Left);
        }
    }
}
