using DraneZo;


namespace DraneZo.Annotations
{
    /// <summary>
    /// Represents explicit destination of type FitB.
    /// </summary>
    public sealed class FitBExplicitDestination : ExplicitDestination
    {
        /// <summary>
        /// Gets a string representation of the desination.
        /// </summary>
        /// <returns>A string representation of the desination.</returns>
        public override string ToString()
        {
            // Only the page number is formatted; this destination type carries no coordinates.
            return string.Format(culture, StringTable.Get(516502603), this.PageNumber);
        }
    }
}
