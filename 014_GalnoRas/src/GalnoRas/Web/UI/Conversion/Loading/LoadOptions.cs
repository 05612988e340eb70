namespace Galnoras.Web.UI.Conversion.Loading
{
    /// <summary>
    /// HtmlLoadOptions is a struct, so change it by assigning a whole modified copy.
    /// </summary>
    public class LoadOptions
    {
        /// <summary>
        /// Gets or sets HTML load options
        /// </summary>
        /// <value>
        /// The HTML load options.
        /// </value>
        public HtmlLoadOptions HtmlLoadOptions { get; set; }
    }
}
