namespace Galnoras.Assembly.Data
{
    /// <summary>
    /// Represents posted questionnaire execution image information.
    /// </summary>
    public class PostedImage
    {
        /// <summary>
        /// Gets or sets the action.
        /// </summary>
        /// <value>
        /// The action.
        /// </value>
        public PostedImageAction Action { get; set; }

        /// <summary>
        /// Gets or sets the field name.
        /// </summary>
        /// <value>
        /// The name of the field.
        /// </value>
        public string Field { get; set; }

        /// <summary>
        /// Gets or sets the URL.
        /// </summary>
        /// <value>
        /// The URL.
        /// </value>
        public string Url { get; set; }

        /// <summary>
        /// Gets or sets the content type.
        /// </summary>
        /// <value>
        /// The type of the content.
        /// </value>
        public string ContentType { get; set; }
    }
}
