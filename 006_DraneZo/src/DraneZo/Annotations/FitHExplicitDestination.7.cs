using System;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Represents fit window width explicit destination
    /// </summary>
    public sealed class FitHExplicitDestination : ExplicitDestination
    {
        /// <summary>
        /// Gets the top position of the destination relative to the window.
        /// </summary>
        public double Top
        {
            // Reads the number at position 2 of the destination. This property can only be read.
            get { return GetNumber(2); }
        }

        /// <summary>
        /// Returns a <see cref="T:System.String"></see> that represents the PDF code of <see cref="DraneZo.Annotations.FitHExplicitDestination">FitHExplicitDestination</see> Action. 
        /// </summary>
        public override string ToString()
        {
            // Formats the page number and then Top, using Culture so that the decimal separator is
            // fixed.
            return String.Format(Culture, StringLookup.Get(392080232), PageNumber, Top);
        }
    }
}
