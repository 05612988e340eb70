namespace DraneZo.Annotations
{
    /// <summary>
    /// Represents fit bounding box vertical display.
    /// </summary>
    public sealed class FitBVExplicitDestination : ExplicitDestination
    {
        /// <summary>
        /// Reads entry 2 of the destination, the first value after the page and the fit type; the
        /// format string below shows it after the page number.
        /// </summary>
        public double Left 
            => GetNumber(2);


        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        public override string ToString()
        {
            // FormatCulture keeps the number's text the same whatever the current culture is.
            return string.Format(FormatCulture, StringDecoder2.GetString(1581204667), PageNumber, Left);
        }
    }
}
