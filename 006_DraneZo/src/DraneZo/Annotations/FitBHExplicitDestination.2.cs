namespace DraneZo.Annotations
{
    /// <summary>
    /// Represents explicit destination displaying the page with the vertical coordinate top positioned at the top edge of the
    /// window and the horizontal coordinate of the bounding box aligned accordingly.
    /// </summary>
    /// <remarks>
    /// <para>The bounding box of a page is the smallest rectangle that can contain every element drawn on the
    /// page.</para>
    /// <para>String representation of element consists of the page number followed by FitBH and value of top.</para>
    /// <para>There is additional parameter in the explicit destination.</para>
    /// </remarks>
    public sealed class FitBHExplicitDestination : ExplicitDestination
    {
        /// <summary>
        /// Gets the top.
        /// </summary>
        /// <value>The top.</value>
        public double Top
        {
            get
            {
                // In the PDF destination array [page /FitBH top], top sits at index 2.
                return this.GetNumber(2);
            }
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // The invariant culture keeps the decimal point, so a top of 72.5 prints as 72.5 and
            // never as 72,5.
            return string.Format(this.invariantCulture, StringTable5.Lookup(-844187525), this.PageNumber, Top);
        }
    }
}
