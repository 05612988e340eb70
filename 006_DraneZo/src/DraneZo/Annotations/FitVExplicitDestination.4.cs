using DraneZo;


namespace DraneZo.Annotations
{
    /// <summary>
    /// Represents explicit destination of type FitV.
    /// </summary>
    public sealed class FitVExplicitDestination : ExplicitDestination
    {
        /// <summary>
        /// Gets the X coordinate.
        /// </summary>
        /// <value>The x coordinate.</value>
        public double Left
        {
            // Index 2 is the first operand after the page and the type name in the destination
            // array.
            get { return GetNumber(2); }
        }

        /// <summary>
        /// Gets a string representation of the desination.
        /// </summary>
        /// <returns>A string representation of the desination.</returns>
        public override string ToString()
        {
            // Formatting uses the class culture, so the decimal separator depends on it.
            return string.Format(culture, StringTable.Get(516502724), this.PageNumber, (object)this.Left);
        }
    }
}
