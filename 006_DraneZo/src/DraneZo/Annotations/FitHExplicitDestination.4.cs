using DraneZo;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Represents explicit destination of type FitH.
    /// </summary>
    public sealed class FitHExplicitDestination : ExplicitDestination
    {
        /// <summary>
        /// Gets the Y coordinate of the link target in unrotated user space.
        /// </summary>
        /// <value>The Y coordinate.</value>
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
            return string.Format(culture, StringTable.Get(516502678), this.PageNumber, (object)this.Top);
        }
    }
}
