using System;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Represents fit bounds to window explicit destination
    /// </summary>
    public sealed class FitBExplicitDestination : ExplicitDestination
    {
        /// <summary>
        /// Returns a <see cref="T:System.String"></see> that represents the PDF code of <see cref="DraneZo.Annotations.FitBExplicitDestination">FitBExplicitDestination</see> Action. 
        /// </summary>
        public override string ToString()
        {
            // Only the page number is formatted. Culture sets how the number is written.
            return String.Format(Culture, StringLookup.Get(392080151), PageNumber);
        }
    }
}
