namespace DraneZo.Annotations
{
    /// <summary>
    /// Represents explicit destination displaying the page with its contents magnified just enough to fit the
    /// rectangle specified by the coordinates left, bottom, right, and top entirely within the window both
    /// horizontally and vertically.
    /// </summary>
    /// <remarks>
    /// <para>String representation of element consists of the page number followed by FitR and values of left, bottom, right and top.</para>
    /// <para>There are additional parameters in the explicit destination.</para>
    /// </remarks>
    public sealed class FitRExplicitDestination : ExplicitDestination
    {
        /// <summary>
        /// Gets the left.
        /// </summary>
        /// <value>The left.</value>
        public double Left
        {
            get
            {
                // The PDF destination array is [page /FitR left bottom right top], so left,
                // bottom, right and top are at indexes 2, 3, 4 and 5.
                return this.GetNumber(2);
            }
        }

        /// <summary>
        /// Gets the bottom.
        /// </summary>
        /// <value>The bottom.</value>
        public double Bottom
        {
            get
            {
                return this.GetNumber(3);
            }
        }

        /// <summary>
        /// Gets the right.
        /// </summary>
        /// <value>The right.</value>
        public double Right
        {
            get
            {
                return this.GetNumber(4);
            }
        }

        /// <summary>
        /// Gets the top.
        /// </summary>
        /// <value>The top.</value>
        public double Top
        {
            get
            {
                return this.GetNumber(5);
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
            // The operand order follows the destination array: left, bottom, right, top. The
            // invariant culture keeps decimal points, so 10.5 stays 10.5.
            return string.Format(
                this.invariantCulture,
                StringTable5.Lookup(-844187454),
                this.PageNumber,
                this.Left,
                Bottom,
                this.Right,
                Top);
        }
    }
}
