namespace DraneZo.Annotations
{
    /// <summary>
    /// Represents explicit destination displaying the page with its contents magnified just enough to
    /// fit its bounding box entirely within the window in both directions.
    /// </summary>
    /// <remarks>
    /// <para>The bounding box of a page is the smallest rectangle that can contain every element drawn on the
    /// page.</para>
    /// <para>String representation of element consists of the page number followed by FitB.</para>
    /// <para>There is no additional parameters in the explicit destination.</para>
    /// </remarks>
    public sealed class FitBExplicitDestination : ExplicitDestination
    {
        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // The invariant culture keeps the text independent of the current thread's culture.
            return string.Format(this.invariantCulture, StringTable5.Lookup(-844187542), this.PageNumber);
        }
    }
}
