namespace DraneZo.Annotations
{
    /// <summary>
    /// Represents explicit destination displaying the page with its contents magnified just enough to fit the entire page
    /// within the window both horizontally and vertically.
    /// </summary>
    /// <remarks>
    /// <para>String representation of element consists of the page number followed by Fit.</para>
    /// <para>There is no additional parameters in the explicit destination.</para>
    /// </remarks>
    public sealed class FitExplicitDestination : ExplicitDestination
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
            return string.Format(this.invariantCulture, StringTable5.Lookup(-844187613), this.PageNumber);
        }
    }
}
