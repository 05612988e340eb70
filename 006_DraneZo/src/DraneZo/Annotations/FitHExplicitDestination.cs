namespace DraneZo.Annotations
{
    /// <summary>
    /// Represents fit horizontal display.
    /// </summary>
    public sealed class FitHExplicitDestination : ExplicitDestination
    {
        /// <summary>
        /// Reads entry 2 of the destination, the top edge; the text form below lists it after the
        /// page number.
        /// </summary>
        public double Top 
            => GetNumber(2);


        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        public override string ToString()
        {
            // FormatCulture keeps the decimal separator in the Top value the same whatever the
            // current culture is.
            return string.Format(FormatCulture, StringDecoder2.GetString(1581205333), PageNumber, Top);
        }
    }
}
