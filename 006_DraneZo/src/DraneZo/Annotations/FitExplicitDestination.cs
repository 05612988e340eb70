namespace DraneZo.Annotations
{
    /// <summary>
    /// Represents fit page display.
    /// </summary>
    public sealed class FitExplicitDestination : ExplicitDestination
    {
        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        public override string ToString()
        {
            // Only the page number is formatted, because a whole-page fit has no coordinates, and
            // FormatCulture fixes the text form.
            return string.Format(FormatCulture, StringDecoder2.GetString(1581205319), PageNumber);
        }
    }
}
