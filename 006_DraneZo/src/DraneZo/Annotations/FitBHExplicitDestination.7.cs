using System;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Represents fit bounds width explicit destination
    /// </summary>
    public sealed class FitBHExplicitDestination : ExplicitDestination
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
        /// Returns a <see cref="T:System.String"></see> that represents the PDF code of <see cref="DraneZo.Annotations.FitBHExplicitDestination">FitBHExplicitDestination</see> Action. 
        /// </summary>
        public override string ToString()
        {
            // Formats the page number and then Top, using Culture so that the decimal separator is
            // fixed.
            return String.Format(Culture, StringLookup.Get(392080166), PageNumber, Top);
        }
    }
}
