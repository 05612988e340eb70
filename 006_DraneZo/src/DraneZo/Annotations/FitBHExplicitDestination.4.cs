namespace DraneZo.Annotations
{
    /// <summary>
    /// Represents explicit destination of type FitBH.
    /// </summary>
    public sealed class FitBHExplicitDestination : ExplicitDestination
    {
        /// <summary>
        /// Gets the desired top coordinate of the fit-bounded rectangle in unrotated user space.
        /// </summary>
        /// <value>The desired top coordinate of the fit-bounded rectangle in unrotated user space.</value>
        public double Top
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
            return string.Format(culture, StringTable.Get(516502620), (object)this.PageNumber, (object)Top);
        }
    }
}
