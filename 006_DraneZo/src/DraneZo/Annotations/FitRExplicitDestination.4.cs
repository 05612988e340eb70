using DraneZo;


namespace DraneZo.Annotations
{
    /// <summary>
    /// Represents explicit destination of type FitR.
    /// </summary>
    public sealed class FitRExplicitDestination : ExplicitDestination
    {
        /// <summary>
        /// Gets the left coordinate.
        /// </summary>
        /// <value>The left coordinate.</value>
        public double Left
        {
            // The four coordinates follow the page and type name in array order: left, bottom,
            // right, top at indices 2 to 5.
            get { return GetNumber(2); }
        }
        /// <summary>
        /// Gets the bottom coordinate.
        /// </summary>
        /// <value>The bottom coordinate.</value>
        public double Bottom
        {
            get { return GetNumber(3); }
        }
        /// <summary>
        /// Gets the right coordinate.
        /// </summary>
        /// <value>The right coordinate.</value>
        public double Right
        {
            get { return GetNumber(4); }
        }
        /// <summary>
        /// Gets the top coordinate.
        /// </summary>
        /// <value>The top coordinate.</value>
        public double Top
        {
            get { return GetNumber(5); }
        }

        /// <summary>
        /// Gets a string representation of the desination.
        /// </summary>
        /// <returns>A string representation of the desination.</returns>
        public override string ToString()
        {
            // Arguments follow array order, so the format string's placeholders must keep left,
            // bottom, right, top in sequence.
            return string.Format(culture, StringTable.Get(516502755), (object)this.PageNumber, this.Left, (object)Bottom, (object)this.Right, (object)Top);
        }
    }
}
