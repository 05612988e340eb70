namespace DraneZo.Annotations
{
    /// <summary>
    /// Represents fit vertical display.
    /// </summary>
    public sealed class FitVExplicitDestination : ExplicitDestination
    {
        /// <summary>
        /// Reads entry 2 of the destination, the left edge; the text form below lists it after the
        /// page number.
        /// </summary>
        public double Left 
            => GetNumber(2);


        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        public override string ToString()
        {
            // FormatCulture keeps the decimal separator in the Left value the same whatever the
            // current culture is.
            return string.Format(FormatCulture, StringDecoder2.GetString(1581205255), PageNumber, Left);
        }
    }
}
