namespace DraneZo.Annotations
{
    /// <summary>
    /// Provides capabilities of the destination to the location in web-site.
    /// </summary>
    public sealed class CustomExplicitDestination : ExplicitDestination
    {
        /// <summary>
        /// Returns string representation of destination
        /// </summary>
        /// <returns>
        /// String representation of destination
        /// </returns>
        public override string ToString() => string.Format(culture, MessageLookup.DecodeString(1581218387), PageNumber);

    }
}
