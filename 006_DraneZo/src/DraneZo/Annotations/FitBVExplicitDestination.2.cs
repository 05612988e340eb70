namespace DraneZo.Annotations
{
    /// <summary>
    /// Represents explicit destination displaying the page with the horizontal coordinate left positioned at the left
    /// edge of the window and the vertical coordinate of the bounding box aligned accordingly.
    /// </summary>
    /// <remarks>
    /// <para>The bounding box of a page is the smallest rectangle that can contain every element drawn on the
    /// page.</para>
    /// <para>String representation of element consists of the page number followed by FitBV and value of left.</para>
    /// <para>There is additional parameter in the explicit destination.</para>
    /// </remarks>
    public sealed class FitBVExplicitDestination : ExplicitDestination
    {
        /// <summary>
        /// Gets the left.
        /// </summary>
        /// <value>The left.</value>
        public double Left
        {
            get
            {
                // In the PDF destination array [page /FitBV left], left sits at index 2.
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
            // The invariant culture keeps the decimal point, so a left of 36.5 prints as 36.5
            // under any thread culture.
            return string.Format(this.invariantCulture, StringTable5.Lookup(-844187625), this.PageNumber, this.Left);
        }
    }
}
