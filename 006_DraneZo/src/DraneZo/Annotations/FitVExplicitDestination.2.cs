namespace DraneZo.Annotations
{
    /// <summary>
    /// Represents explicit destination displaying the page with its contents magnified just enough to fit the entire height
    /// of the page within the window.
    /// </summary>
    /// <remarks>
    /// <para>String representation of element consists of the page number followed by FitV and value of left.</para>
    /// <para>There is additional parameters in the explicit destination.</para>
    /// </remarks>
    public sealed class FitVExplicitDestination : ExplicitDestination
    {
        /// <summary>
        /// Gets the left.
        /// </summary>
        /// <value>The left.</value>
        public double Left
        {
            get
            {
                // In the PDF destination array [page /FitV left], left sits at index 2.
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
            return string.Format(this.invariantCulture, StringTable5.Lookup(-844187421), this.PageNumber, Left);
        }
    }
}
