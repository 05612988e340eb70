namespace DraneZo.Annotations
{
    /// <summary>
    /// Represents explicit destination displaying the page with the vertical coordinate top positioned at the top edge
    /// of the window and the page contents magnified just enough to fit the entire width of the page within the
    /// window.
    /// </summary>
    /// <remarks>
    /// <para>String representation of element consists of the page number followed by FitH and value of top.</para>
    /// <para>There is additional parameter in the explicit destination.</para>
    /// </remarks>
    public sealed class FitHExplicitDestination : ExplicitDestination
    {
		/// <summary>
		/// Gets the top.
		/// </summary>
		/// <value>The top.</value>
		public double Top
		{
			get
			{
				// In the PDF destination array [page /FitH top], top sits at index 2.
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
            return string.Format(this.invariantCulture, StringTable5.Lookup(-844187595), this.PageNumber, Top);
        }
    }
}
