namespace Galnoras.Web.UI.Conversion.Saving
{
    /// <summary>
    /// Each member is a struct, so an unset member holds default values rather than null. Modify a
    /// member by assigning a whole copy.
    /// </summary>
    public class SaveOptions
    {
        /// <summary>
        /// Gets or sets HTML save options
        /// </summary>
        /// <value>
        /// The HTML save options.
        /// </value>
        public HtmlSaveOptions HtmlSaveOptions { get; set; }

        /// <summary>
        /// Gets or sets words save options
        /// </summary>
        /// <value>
        /// The words save options.
        /// </value>
        public WordsSaveOptions WordsSaveOptions { get; set; }

        /// <summary>
        /// Gets or sets image save options
        /// </summary>
        /// <value>
        /// The image save options.
        /// </value>
        public ImageSaveOptions ImageSaveOptions { get; set; }
    }
}
