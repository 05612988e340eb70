namespace GalnoRas.Editor.HtmlCss.Serialization
{
    /// <summary>
    /// Represents types of quotation marks allowed in html/xml attributes.
    /// </summary>
    public enum QuoteType
    {
        /// <summary>
        /// Single quote.
        /// </summary>
        SingleQuote = '\'',

        /// <summary>
        /// Double quote.
        /// </summary>
        DoubleQuote = 34,
    }
}
